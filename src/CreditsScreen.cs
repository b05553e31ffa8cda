/*
 * Shows a popup credits panel over a dimmed background and closes it when the controlling player
 * cancels. LoadContent builds a fixed list of heading and name textboxes once. Draw centers a
 * 1024x576 gradient panel in the viewport and places a title near its top and an exit hint near
 * its bottom. It then draws every textbox with its colour scaled by TransitionAlpha. HandleInput
 * raises Cancelled before calling ExitScreen, so listeners hear of the cancel while the screen is
 * still leaving.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Zap
{
    internal class CreditsScreen : GameScreen
    {
        /// <summary>
        /// Filled once in LoadContent. Each box keeps its own absolute screen rectangle, so Draw
        /// only has to render them in list order.
        /// </summary>
        protected List<Zap.UI.Textbox> creditsList = new List<UI.Textbox>();
        private string message;
        private Texture2D gradientTexture;

        /// <summary>
        /// Carries the index of the player who cancelled. It may have no subscribers, which
        /// HandleInput checks for.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public CreditsScreen()
        {
            IsPopup = true;
            message = "Credits";
            // Both transitions take 0.2 seconds; Draw scales the panel, text and credits by
            // TransitionAlpha.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            gradientTexture = content.Load<Texture2D>("gradient");

            SpriteFont font = ScreenManager.Font;
            SpriteFont gameFont = content.Load<SpriteFont>("gamefont");
            // The start y works out to 128 - 56 + 56 + 13 = 141, so the first heading sits at
            // (128, 141). These are fixed screen coordinates and do not follow the centered panel
            // computed in Draw.
            Vector2 pos = new Vector2(128f, 128f - 56f );
            pos.Y += 56f + 13f;

            // Headings use the screen font in yellow, and the names under them use gameFont in
            // white. Every row moves down by the screen font's line spacing, even rows drawn in
            // gameFont, and each box is half a line spacing tall.
            Zap.UI.Textbox textbox = new UI.Textbox(null, "Code and Design", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.Yellow, font);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            textbox = new UI.Textbox(null, "Sam Porter - samporter.example", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.White, gameFont);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            textbox = new UI.Textbox(null, "Music", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.Yellow, font);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            textbox = new UI.Textbox(null, "Kevin MacLeod - incompetech.com", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.White, gameFont);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            textbox = new UI.Textbox(null, "Cheers", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.Yellow, font);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            textbox = new UI.Textbox(null, "Chris Miller", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.White, gameFont);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            textbox = new UI.Textbox(null, "Pat Jordan", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.White, gameFont);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            textbox = new UI.Textbox(null, "Others", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.Yellow, font);
            creditsList.Add(textbox);
            pos.Y += font.LineSpacing;

            // This is the last entry, so pos is not advanced after it.
            textbox = new UI.Textbox(null, "Munro Font - www.tenbytwenty.com", new Rectangle((int)pos.X, (int)pos.Y, 1024, font.LineSpacing / 2), Color.White, gameFont);
            creditsList.Add(textbox);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // IsMenuCancel fills playerIndex with whichever player pressed cancel, and that index
            // is passed on in the event.
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Dims to two-thirds of the transition alpha; at full alpha 1.0 the fade amount is
            // about 0.667.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2.0f / 3.0f);

            Viewport view = ScreenManager.GraphicsDevice.Viewport;
            Vector2 size = font.MeasureString(message);
            Rectangle rect = new Rectangle(0, 0, 1024, 576);
            // Centering example: on a 1280x720 viewport, X = 640 - 512 = 128 and Y = 360 - 288 =
            // 72.
            rect.X = view.Width / 2 - rect.Width / 2;
            rect.Y = view.Height / 2 - rect.Height / 2;
            // The title sits 5 pixels below the panel top.
            Vector2 pos = new Vector2(rect.X, rect.Y + 5);
            // Shifts the title right by half the panel width minus half its measured width, which
            // centers it horizontally.
            pos.X += (rect.Width / 2 - size.X / 2);
            Color greyed = Color.White * TransitionAlpha;


            spriteBatch.Begin();

            spriteBatch.Draw(gradientTexture, rect, greyed);

            spriteBatch.DrawString(font, message, pos, greyed);

            size = font.MeasureString("Press B to exit");
            // The hint starts 2.5 pixels above the panel bottom and is raised by its own measured
            // height, so its lower edge sits at that point.
            pos = new Vector2(rect.X, rect.Bottom - 2.5f);
            pos.X += (rect.Width / 2 - size.X / 2);
            pos.Y -= size.Y;
            spriteBatch.DrawString(font, "Press B to exit", pos, greyed);

            Color newCol;
            foreach (Zap.UI.Textbox textbox in creditsList)
            {
                // Each box's colour is scaled for the fade and then restored. Without restoring
                // it, every frame would multiply the stored colour again and the text would drift
                // toward transparent.
                newCol = textbox.TextColour;
                textbox.TextColour = textbox.TextColour * TransitionAlpha;
                textbox.Draw(gameTime, spriteBatch);
                textbox.TextColour = newCol;
            }
            spriteBatch.End();
        }
    }
}
