/*
 * Shows a popup listing every awardment in AwardmentComponent.AwardmentList, one row each. A row
 * is two text boxes: the title, yellow if awarded and red if not, then a white " - " and the
 * awardment's text. LoadContent builds the boxes once, from the list as it is at load time, so
 * awards earned while the screen is open do not change colour. Draw darkens the screens beneath,
 * centres a 1024x576 gradient panel with a heading and an exit hint, and draws the boxes faded by
 * the transition alpha. A menu cancel raises Cancelled and closes the screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Zap.UI;
using Awardment;

namespace Zap
{
    class AwadmentsViewScreen : GameScreen
    {
        #region Fields



        string message;
        Texture2D gradientTexture;

        /// <summary>
        /// Holds title and description boxes in pairs, in list order, and Draw walks it in that
        /// order.
        /// </summary>
        protected List<Textbox> awardedList = new List<Textbox>();
        #endregion

        #region Events


        /// <summary>
        /// Event raised when the user cancels the trophy screen.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;


        #endregion


        #region Initialization

        /// <summary>
        /// Constructor sets up the popup title and transition times.
        /// </summary>
        public AwadmentsViewScreen()
        {
            IsPopup = true;

            message = "Trophies";

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads graphics content for this screen and builds the list of
        /// trophy text boxes. This uses the shared ContentManager provided
        /// by the Game class.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            gradientTexture = content.Load<Texture2D>("gradient");

            SpriteFont font = content.Load<SpriteFont>("gamefont");

           




            Vector2 offset = new Vector2(192, 72);

            // The first row's Y depends on the list length. With 10 awardments it is 32*8 - 8 -
            // 288 = -40, and each row then steps down 32 pixels. X stays at 192, and this Y
            // replaces the 72 set above.
            offset.Y = (32 * (AwardmentComponent.AwardmentList.Length -2)) - 8 - 288;

            for (int i = 0; i < AwardmentComponent.AwardmentList.Length; i++)
            {
                // The measured title width decides where the description box starts, so the " - "
                // text follows the title on the same row.
                Vector2 size = font.MeasureString(AwardmentComponent.AwardmentList[i].Title);

                Textbox tb;

                if (AwardmentComponent.AwardmentList[i].Awarded)
                {
                     tb = new Textbox(null, AwardmentComponent.AwardmentList[i].Title, new Rectangle((int)offset.X, (int)offset.Y, 128, 32), Color.Yellow, font);
                }
                else
                {
                     tb = new Textbox(null, AwardmentComponent.AwardmentList[i].Title, new Rectangle((int)offset.X, (int)offset.Y, 128, 32), Color.Red, font);
                }

                tb.Alignment = Alignment.Left;
                awardedList.Add(tb);

                // Only X moves, by the measured title width. Both boxes share the row's Y and a
                // fixed 128x32 rectangle.
                tb = new Textbox(null, " - " + AwardmentComponent.AwardmentList[i].Text, new Rectangle((int)offset.X + (int)size.X, (int)offset.Y, 128, 32), Color.White, font);
                tb.Alignment = Alignment.Left;
                awardedList.Add(tb);
                offset.Y += 32;

            }


        }


        #endregion


        #region Handle Input


        /// <summary>
        /// Responds to user input, closing the screen on cancel.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;


            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Cancelled is raised before the screen exits. With no subscribers, only the exit
                // happens.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }

        #endregion


        #region Draw


        /// <summary>
        /// Draws the trophy list.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {     
           

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

       
            // Darkens the screens beneath to two thirds of the transition alpha, so they stay
            // faintly visible behind the panel.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewPort = ScreenManager.GraphicsDevice.Viewport;

            Vector2 textSize = font.MeasureString(message);


            Rectangle rectSize = new Rectangle(0,0,1024,576);

            // Centres the panel: on a 1280x720 viewport, X = 640 - 512 = 128 and Y = 360 - 288 =
            // 72. The text boxes keep their own absolute positions and do not follow this offset.
            rectSize.X = viewPort.Width / 2 - rectSize.Width / 2;
            rectSize.Y = viewPort.Height / 2 - rectSize.Height / 2;

            Vector2 textPosition = new Vector2(rectSize.X, rectSize.Y + 5);
            textPosition.X += (rectSize.Width / 2) - (textSize.X / 2);

            Color color = Color.White * TransitionAlpha;





            spriteBatch.Begin();
            spriteBatch.Draw(gradientTexture, rectSize, color);
            spriteBatch.DrawString(font, message, textPosition, color);

            textSize = font.MeasureString("Press B to exit");
            // The hint ends 2.5 pixels above the panel's bottom edge once its own height is
            // subtracted below.
            textPosition = new Vector2(rectSize.X, rectSize.Bottom - 2.5f);
            textPosition.X += (rectSize.Width / 2) - (textSize.X / 2);
            textPosition.Y -= textSize.Y;

            spriteBatch.DrawString(font, "Press B to exit", textPosition, color);

            Color c;

            foreach (Textbox tb in awardedList)
            {
                c = tb.TextColour;
                // Each box's colour is scaled in place for this draw and restored afterwards.
                // Without the restore, the alpha would multiply in again every frame and the list
                // would fade away.
                tb.TextColour *= TransitionAlpha;

                tb.Draw(gameTime, spriteBatch);

                tb.TextColour = c;
            }

            spriteBatch.End();


        }


        #endregion
    }
}
