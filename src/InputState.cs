using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Zap
{
    /// <summary>
    /// Reads the keyboard and the game pads once a frame and keeps this frame's and the last
    /// frame's states, so that a press counts only on the frame it starts.
    /// </summary>
    public class InputState
    {
        #region Fields

        const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        public readonly bool[] GamePadWasConnected;

        #endregion

        #region Initialization

        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];

            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the latest state of the keyboard and the game pads. The one keyboard is seen by
        /// every player index.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Keep track of whether a gamepad has ever been connected, so we can detect if it
                // is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        /// <summary>
        /// True when one of the keys or buttons went down this frame. A null controlling player
        /// takes a press from any index and reports the one that pressed; otherwise only that
        /// player's press counts.
        /// </summary>
        bool IsNewPress(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex, Keys[] keys, Buttons[] buttons)
        {
            for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p++)
            {
                if (controllingPlayer.HasValue && controllingPlayer.Value != p)
                    continue;

                int i = (int)p;

                if (keys.Any(key => CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key)) ||
                    buttons.Any(button => CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button)))
                {
                    playerIndex = p;
                    return true;
                }
            }

            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// Space, Enter, A or Start.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex,
                              new[] { Keys.Space, Keys.Enter }, new[] { Buttons.A, Buttons.Start });
        }

        /// <summary>
        /// Escape, B or Back.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewPress(controllingPlayer, out playerIndex,
                              new[] { Keys.Escape }, new[] { Buttons.B, Buttons.Back });
        }

        /// <summary>
        /// Up arrow, d-pad up or left stick up.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewPress(controllingPlayer, out playerIndex,
                              new[] { Keys.Up }, new[] { Buttons.DPadUp, Buttons.LeftThumbstickUp });
        }

        /// <summary>
        /// Down arrow, d-pad down or left stick down.
        /// </summary>
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewPress(controllingPlayer, out playerIndex,
                              new[] { Keys.Down }, new[] { Buttons.DPadDown, Buttons.LeftThumbstickDown });
        }

        /// <summary>
        /// Escape, Back or Start.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewPress(controllingPlayer, out playerIndex,
                              new[] { Keys.Escape }, new[] { Buttons.Back, Buttons.Start });
        }

        #endregion
    }
}
