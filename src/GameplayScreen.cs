/*
 * Runs one game session as a screen: the constructor records difficulty and mode and swaps menu
 * music for game music, LoadContent builds the game mode object, and Update, HandleInput and Draw
 * forward each frame to it. Pausing is state shared with that object, since the screen sets
 * gameMode.Paused whenever it stops being active or opens the pause menu and clears it once active
 * again. Draw lets the game mode draw, copies gameMode.RenderTarget to the screen, then darkens
 * the back buffer by the transition and pause fade. LoadContent has to run before the other
 * overrides, as they all use gameMode.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Zap.GamePlay;


namespace Zap
{
    class GameplayScreen : GameScreen
    {
        #region Fields
        private ContentManager content;
        private SpriteFont gameFont;
        /// <summary>
        /// Chosen in LoadContent from mode and null until then.
        /// </summary>
        GameMode gameMode;

        Texture2D debugSafeZone;

        Difficulty difficulty;
        Mode mode;

        /// <summary>
        /// Cover fade driven by Update: it climbs by 1/32 per update while covered, up to 1.7, and
        /// falls by 1/32 to 0 otherwise; Draw halves it before use.
        /// </summary>
        float pauseAlpha;
        #endregion

        #region Initialization
        public GameplayScreen(Difficulty difficulty, Mode mode)
        {
            this.difficulty = difficulty;
            this.mode = mode;
            
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            SoundPlayer.StopMenuMusic();
            SoundPlayer.PlayMusic();
        }

        public override void LoadContent()
        {
            // The manager is made once per screen instance, so a repeated LoadContent reuses it.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            
            gameFont = content.Load<SpriteFont>("gamefont");
            debugSafeZone = content.Load<Texture2D>("SafeZone");
            // Mode.One and any unlisted value both get the base GameMode; Two and Three get the
            // SurvivalMode and TimeMode subclasses.
            switch (mode)
            {
                case Mode.One:
                    gameMode = new GameMode(ScreenManager.GraphicsDevice, difficulty, this); break;
                case Mode.Two:
                    gameMode = new SurvivalMode(ScreenManager.GraphicsDevice, difficulty, this); break;
                case Mode.Three:
                    gameMode = new TimeMode(ScreenManager.GraphicsDevice, difficulty, this); break;
                default: 
                    gameMode = new GameMode(ScreenManager.GraphicsDevice, difficulty, this); break;
            }
            // The game mode loads through this screen's manager, so the Unload in UnloadContent
            // also releases its assets.
            gameMode.LoadContent(content);
            // The one-second sleep blocks the update thread; ResetElapsedTime afterwards keeps
            // that wait from appearing as one huge ElapsedGameTime in the next update.
            Thread.Sleep(1000);
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,bool coveredByOtherScreen)
        {
            // The base class is always told the screen is uncovered; the real covered flag only
            // drives pauseAlpha.
            base.Update(gameTime, otherScreenHasFocus, false);
            if (coveredByOtherScreen)
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 32, 1.7f);
            else
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 32, 0);
            if (IsActive)
            {
                if (gameMode.Paused)
                    gameMode.Paused = false;

                gameMode.Update(gameTime);
            }
            else
            {
                gameMode.Paused = true;
            }
        }
        #endregion

        #region Handle Input
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must have a value here, or reading Value throws.
            int playerIndex = (int)(ControllingPlayer.Value);

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];



            // && binds tighter than ||, so this reads (pause pressed or pad lost) and game not
            // over; once the game is over neither opens the pause menu.
            if (input.IsPauseGame(ControllingPlayer) && !gameMode.GameOver || gamePadDisconnected && !gameMode.GameOver)
            {
                gameMode.Paused = true;
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else if (gameMode.GameOver)
            {
                // The && short-circuits, so ExitModeCallback is only asked once Space or Start is
                // down, and the menu loads only when it returns true.
                if ((keyboardState.IsKeyDown(Keys.Space) || gamePadState.IsButtonDown(Buttons.Start)) && gameMode.ExitModeCallback())
                {
                    SoundPlayer.StopMusic();
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer.Value,
                               new MenuBackgroundScreen(), new MainMenuScreen());
                }
            }
                
            else
            {
                gameMode.HandleInput(keyboardState, gamePadState);
            }

        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            gameMode.Draw(gameTime, spriteBatch);

            spriteBatch.Begin();
            
            spriteBatch.Draw(gameMode.RenderTarget, new Vector2(0, 0), Color.White);
            spriteBatch.End();

            // If the game is transitioning between screens, now might be a good
            // time to fade out and cover our back buffer in black.
            if ((TransitionPosition > 0) || this.pauseAlpha > 0)
            {
                // Example: fully transitioned on (TransitionAlpha 1) with pauseAlpha 1.7 gives
                // Lerp(0, 1, 0.85) = 0.85, so a covered game dims but never turns fully black.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, this.pauseAlpha / 2);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
        #endregion
    }


}
