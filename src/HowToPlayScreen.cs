using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Zap
{
    
    class HowToPlayScreen : GameScreen
    {
        //private members
        string textureName = "How_To_Play_1";
        string message;
        Texture2D pageTexture;
        string nextTextureName = "How_To_Play_2";
        /// <summary>
        /// Static page counter shared by every instance, so it survives each page being replaced by
        /// the next. It must be 1 when the guide first opens, and only cancelling resets it.
        /// </summary>
        static int page = 1;
        

        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HowToPlayScreen(string textureName, string nextTextureName)
        {
            this.textureName = textureName;
            this.nextTextureName = nextTextureName;
            IsPopup = true;

            message = "How To Play";

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


       

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            pageTexture = content.Load<Texture2D>(textureName);
        }


        /// <summary>
        /// Responds to user input, moving to the next page or cancelling the screen.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Cancelled
            // event, so it can tell which player triggered it.
            if ((nextTextureName != null) && (input.IsMenuSelect(ControllingPlayer, out playerIndex)))
            {
               
                HowToPlayScreen howToPlayScreen;
                // Counter n builds page n+1 and gives it the texture of page n+2. For example, on
                // page 1 select shows How_To_Play_2 and queues How_To_Play_3. A counter of 8 or
                // more builds a page with no next texture, which ends the chain.
                if (HowToPlayScreen.page == 1)
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, "How_To_Play_3");
                }
                else if (HowToPlayScreen.page == 2)
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, "How_To_Play_4");
                }
                else if (HowToPlayScreen.page == 3)
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, "How_To_Play_5");
                }
                else if (HowToPlayScreen.page == 4)
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, "How_To_Play_6");
                }
                else if (HowToPlayScreen.page == 5)
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, "How_To_Play_7");
                }
                else if (HowToPlayScreen.page == 6)
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, "How_To_Play_8");
                }
                else if (HowToPlayScreen.page == 7)
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, "How_To_Play_9");
                }
                else
                {
                    howToPlayScreen = new HowToPlayScreen(nextTextureName, null);
                }

                // The next page is added before this one exits and is handed the player who
                // pressed select, so that controller keeps control.
                ScreenManager.AddScreen(howToPlayScreen, playerIndex);

                // Advanced only after the new page is built, so the counter always names the page
                // now on screen.
                HowToPlayScreen.page++;

                ExitScreen();
            }

            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                

                // Reset so the next time the guide opens, the chain starts again from page 1.
                HowToPlayScreen.page = 1;

                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }


        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Other screens are dimmed to at most two thirds black, following the transition.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 textSize = font.MeasureString(message);
            // The box size is fixed rather than taken from the texture. On a 1280x720 viewport it
            // lands at (128, 72).
            Rectangle messageBoxRect = new Rectangle(0, 0, 1024, 576);

            messageBoxRect.X = (viewport.Width / 2) - (messageBoxRect.Width / 2);
            messageBoxRect.Y = (viewport.Height / 2) - (messageBoxRect.Height / 2);


            // The title sits 5 pixels below the top of the box and is centred across its width.
            Vector2 textPosition = new Vector2(messageBoxRect.X, messageBoxRect.Y + 5);
            textPosition.X += (messageBoxRect.Width / 2) - (textSize.X / 2);

            // Fade the popup alpha during transitions.
            Color color = Color.White * TransitionAlpha;

            spriteBatch.Begin();

            // Draw the background rectangle.
            spriteBatch.Draw(pageTexture, messageBoxRect, color);

            // Draw the message box text.
            spriteBatch.DrawString(font, message, textPosition, color);

            spriteBatch.End();
        }
    }
}
