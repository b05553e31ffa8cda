#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Zap
{
    /// <summary>
    /// The menu background screen draws the background and the game title
    /// behind the menu screens.
    /// </summary>
    class MenuBackgroundScreen : GameScreen
    {
        #region Fields


        // The background screen needs to maintain its own Content manager so
        // it can continue to display while we swap in and out the other screens.
        ContentManager content;

        Texture2D backgroundTexture;
        Texture2D titleTexture;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuBackgroundScreen()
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
            titleTexture = content.Load<Texture2D>("Title");
            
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
            // screen as covered while menus lie over it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the background and the title.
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
            Rectangle titleRect = new Rectangle(0, 0, titleTexture.Width, titleTexture.Height);
            // Centres the title about x = 640. For example, a 400-wide title gets X = 640 - 200 =
            // 440. The top is fixed at y = 82.
            titleRect.X = 640 - titleRect.Width / 2;
            titleRect.Y = 82;
            // Unlike the background, the title fades by alpha, so during a transition it blends
            // over the darkened background.
            ScreenManager.SpriteBatch.Draw(titleTexture, titleRect, Color.White * TransitionAlpha);
            spriteBatch.End();
        }



        #endregion
    }
}
