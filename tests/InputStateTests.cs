/*
 * Checks InputState's edge detection and player matching. A key counts as a menu select only when
 * it is down in the current state and up in the last one. A null player searches every slot and
 * reports the one that pressed. The state arrays are indexed by player, so slot 2 is
 * PlayerIndex.Three.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Zap.Tests
{
    public class InputStateTests
    {
        [Fact]
        public void OnlyANewPressCountsAndAnyPlayerIsReportedWhenNoneControls()
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[2] = new KeyboardState(Keys.Enter);

            PlayerIndex player;
            Assert.True(input.IsMenuSelect(null, out player));
            Assert.Equal(PlayerIndex.Three, player);
            // Once player one is named, the press in slot 2 no longer counts.
            Assert.False(input.IsMenuSelect(PlayerIndex.One, out player));

            // Held since the last frame: no longer a press.
            input.LastKeyboardStates[2] = new KeyboardState(Keys.Enter);
            Assert.False(input.IsMenuSelect(null, out player));

            // A gamepad Start in slot 0 counts both as pause and as menu select for player one,
            // but not as cancel.
            input.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Start);
            Assert.True(input.IsPauseGame(PlayerIndex.One));
            Assert.True(input.IsMenuSelect(PlayerIndex.One, out player));
            Assert.False(input.IsMenuCancel(PlayerIndex.One, out player));
        }
    }
}
