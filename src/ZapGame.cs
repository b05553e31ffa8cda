using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Awardment;

namespace Zap
{
    /// <summary>
    /// This is the main game class
    /// </summary>
    public class ZapGame : Game
    {
        /// <summary>
        /// The many elements of XNA
        /// </summary>
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        /// <summary>
        /// So we know which assets we want to preload
        /// </summary>
        static readonly string[] preloadAssets =
        {
            "gradient",
        };

        /// <summary>
        /// Constructor method for the ZapGame class
        /// </summary>
        public ZapGame()
        {
            Content.RootDirectory = "Content";
            
            graphics = new GraphicsDeviceManager(this);
            // A 1280x720 back buffer fits the other fixed layouts: the 1024x576 how-to-play box
            // centres with 128 and 72 pixel margins, and the awardment banner's bottom edge at 648
            // sits 72 pixels above the bottom.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            // Create the screen manager, which we use as a convenient way to manage multiple game screens
            screenManager = new ScreenManager(this);
            Rectangle awardmentRect = new Rectangle(128, 584, 336, 64);
            // The time argument is counted down in milliseconds, so 3000f shows each award banner
            // for about three seconds.
            AwardmentComponent awardmentComponent = new AwardmentComponent(this, awardmentRect, 3000f);
            // Called whenever the awardment queue changes.
            awardmentComponent.SaveEvent += new EventHandler(Awardment.Awards.SaveAwardments);
            // Components with the same UpdateOrder update in the order they are added, so the
            // screen manager runs before the awardment component.
            Components.Add(screenManager);
            Components.Add(awardmentComponent);

            // Add the Background screen
            screenManager.AddScreen(new BackgroundScreen(), null);

            // Add the Press Start screen
            screenManager.AddScreen(new PressStartScreen(), null);

            // Enable the GamerServicesComponent, which provides network and avatar support.
            Components.Add(new GamerServicesComponent(this));

        }

        /// <summary>
        /// Loads graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            Awardment.Awards.SetUpAwardments(Content);
            SoundPlayer.init(Content);

            MenuEntry.LoadContent(Content);

            // Preload any assets that we want to
            foreach (string asset in preloadAssets)
            {
                // ContentManager caches by asset name, so later loads of "gradient" through
                // Game.Content get this same instance.
                Content.Load<object>(asset);
            }
        }


        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
           graphics.GraphicsDevice.Clear(Color.Black);

            // The real drawing happens inside the screen manager component.
            base.Draw(gameTime);
        }
    }

    #region Entry Point

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // Disposing the game after Run returns releases the graphics device and loaded
            // content.
            using (ZapGame game = new ZapGame())
            {
                game.Run();
            }
        }
    }

    #endregion

}
