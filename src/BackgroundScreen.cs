#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Zap
{
    /// <summary>
    /// The background screen sits behind all the other screens and draws
    /// the background texture.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        #region Fields


        // The background screen needs to maintain its own Content manager so
        // it can continue to display while we swap in and out the other screens.
        ContentManager content;

        Texture2D backgroundTexture;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }


        /// <summary>
        /// Load graphics content for the game
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created only once, so a second LoadContent reuses the
            // existing one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            backgroundTexture = content.Load<Texture2D>("background");
            
        }
        #endregion

        #region Unload Content
        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // This unloads only what this screen's own content manager loaded. Other screens'
            // content is unaffected.
            content.Unload();
        }
        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the background screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Always passes false for coveredByOtherScreen, so the base update never treats this
            // screen as covered while other screens lie over it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the background.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0,
                                                 viewport.Width, viewport.Height);
            spriteBatch.Begin();
            // TransitionAlpha scales the RGB channels with alpha left full. The background darkens
            // during a transition instead of turning see-through.
            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.End();
        }



        #endregion
    }
}
