/*
 * A rectangle with an optional background and text, drawn line by line and aligned left, centre or
 * right, which can flash between two colours for a limited time. Draw and DrawHalfLineSpacing
 * share the alignment and flash logic; Draw starts at the top that centres the whole text block
 * and steps one LineSpacing per line, while DrawHalfLineSpacing starts half the text height above
 * rect.Center.Y and steps half a line. Flash state persists between frames: setting Flash true
 * starts it, each draw adds the frame's elapsed milliseconds, swaps colour every
 * FlashTimeIntervals, and clears Flash once FlashTime has passed. The flash only advances while
 * the box is drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Zap.UI
{
    class Textbox
    {
        #region Fields
        protected Texture2D background;
        protected Rectangle rect;
        protected SpriteFont font;
        /// <summary>
        /// Any value other than Center or Right starts each line at rect.X.
        /// </summary>
        protected Alignment alignment = Alignment.Center;
        protected Color textColour, flashColour = Color.Red;
        protected string text;

        /// <summary>
        /// All in milliseconds: time since the last swap, total of finished intervals, flash length
        /// and swap interval.
        /// </summary>
        protected float flashTimeCounter, flashTimeElapsed, flashTime = 3000.00f, flashTimeIntervals = 500.00f;
        protected bool flash;
        /// <summary>
        /// True while textColour is showing; false shows flashColour.
        /// </summary>
        protected bool flashState = true;
        #endregion

        #region Properties
        public Alignment Alignment
        {
            get 
            { 
                return alignment; 
            }
            set 
            { 
                alignment = value; 
            }
        }
        public Rectangle Rect
        {
            get
            {
                return rect;
            }
            set
            {
                rect = value;
            }
        }
        public Color TextColour
        {
            get 
            { 
                return textColour; 

            }
            set
            {
                textColour = value;
            }
        }
        public string Text
        {
            get 
            { 
                return text; 
            }
            set
            {
                text = value;
            }
        }

        public Color FlashColour
        {
            get
            {
                return flashColour; 
            }
            set
            {
                flashColour = value;
            }
        }
        public float FlashTime
        {
            get
            {
                return flashTime; 
            }
            set
            {
                flashTime = value;
            }
        }

        public float FlashTimeIntervals
        {
            get
            {
                return flashTimeIntervals; 
            }
            set
            {
                flashTimeIntervals = value;
            }
        }

        /// <summary>
        /// Turning this off through the setter leaves the counters as they are, so a later flash
        /// carries on from them.
        /// </summary>
        public bool Flash
        {
            get
            {
                return flash; 
            }
            set
            {
                flash = value;
            }
        }

        #endregion

        #region Constructor
        public Textbox(Texture2D background, string text, Rectangle rect, Color textColour, SpriteFont font)
        {
            this.background = background;
            this.text = text;
            this.rect = rect;
            this.textColour = textColour;
            this.font = font;
        }
        #endregion

        #region Draw
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 vTextBoxSize = new Vector2(rect.Width, rect.Height);
            Vector2 vTextSize = font.MeasureString(text);

            // Construct a vector to be used for defining the top left
            // of the text drawn on screen
            Vector2 vTextPos = (vTextBoxSize - vTextSize) / 2;

            // Adjust the text position by the screen position
            // of the text rectangle
            vTextPos.X += rect.X;
            vTextPos.Y += rect.Y;

            // Draw the textbox - this is the background for the dialog box
            if (background != null)
                spriteBatch.Draw(background, rect, Color.White);

            if (text != null)
            {
                // Split only on '\n'; each piece is measured and aligned on its own.
                string[] lines = text.Split('\n');
                float width = font.MeasureString(text).X, height = font.MeasureString(text).Y / 2;
                int x1 = (int)vTextPos.X, y1 = (int)vTextPos.Y;
                // The flash timer advances once a frame, however many lines the text has, so a
                // swap can only come at the first line.
                if (flash)
                    flashTimeCounter += gameTime.ElapsedGameTime.Milliseconds;
                foreach (string line in lines)
                {
                    x1 = rect.X;
                    width = font.MeasureString(line).X ;
                    height = font.MeasureString(line).Y;

                    if (alignment == Alignment.Center)
                        x1 += (int)(rect.Width/2 - width/2);
                    else if (alignment == Alignment.Right)
                        x1 = rect.Right - (int)width - 5;


                    if (flash)
                    {
                        // Example: at about 16 ms a frame the counter passes 500 after 32 frames,
                        // adding 512 to the elapsed total; the sixth swap lifts it to 3072, past
                        // 3000, so the flash ends back in textColour.
                        if (flashTimeCounter >= flashTimeIntervals)
                        {
                            flashTimeElapsed += flashTimeCounter;
                            flashTimeCounter = 0.00f;
                            if (flashState)
                                flashState = false;
                            else
                                flashState = true;
                        }

                        if (flashState)
                            spriteBatch.DrawString(font, line, new Vector2(x1, y1), textColour);
                        else
                            spriteBatch.DrawString(font, line, new Vector2(x1, y1), flashColour);

                        // The run ends after this line is drawn; flashState is left as is, so the
                        // next flash begins from that colour state.
                        if (flashTimeElapsed >= flashTime)
                        {
                            flash = false;
                            flashTimeElapsed = 0.00f;
                            flashTimeCounter = 0.00f;
                        }
                    }
                    else
                        spriteBatch.DrawString(font, line, new Vector2(x1, y1), textColour);


                    // Full spacing here; the block was centred using the height of the whole text.
                    y1 += font.LineSpacing;
                }
                
            }
        }

        /// <summary>
        /// Same as Draw except vertically: the start sits half the full text height above the
        /// centre but lines step half a LineSpacing, so, with MeasureString giving about one
        /// LineSpacing per line, three lines of spacing 20 around centre 100 sit at 70, 80 and 90.
        /// </summary>
        public virtual void DrawHalfLineSpacing(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Vector2 vTextBoxSize = new Vector2(rect.Width, rect.Height);
            Vector2 vTextSize = font.MeasureString(text);

            // Construct a vector to be used for defining the top left
            // of the text drawn on screen
            Vector2 vTextPos = (vTextBoxSize - vTextSize) / 2;

            // Adjust the text position by the screen position
            // of the text rectangle
            vTextPos.X += rect.X;
            vTextPos.Y += rect.Y;

            // Draw the textbox - this is the background for the dialog box
            if (background != null)
                spriteBatch.Draw(background, rect, Color.White);

            if (text != null)
            {
                string[] lines = text.Split('\n');
                float width = font.MeasureString(text).X, height = font.MeasureString(text).Y;
                int x1 = (int)vTextPos.X, y1 = (int)vTextPos.Y;

                // Replaces the start taken from vTextPos.
                y1 = rect.Center.Y -(int)font.MeasureString(text).Y/2;
                // Once a frame, as in Draw.
                if (flash)
                    flashTimeCounter += gameTime.ElapsedGameTime.Milliseconds;
                foreach (string line in lines)
                {
                    x1 = rect.X;
                    width = font.MeasureString(line).X;
                    height = font.MeasureString(line).Y;

                    if (alignment == Alignment.Center)
                        x1 += (int)(rect.Width / 2 - width / 2);
                    else if (alignment == Alignment.Right)
                        x1 = rect.Right - (int)width - 5;


                    if (flash)
                    {
                        if (flashTimeCounter >= flashTimeIntervals)
                        {
                            flashTimeElapsed += flashTimeCounter;
                            flashTimeCounter = 0.00f;
                            if (flashState)
                                flashState = false;
                            else
                                flashState = true;
                        }

                        if (flashState)
                            spriteBatch.DrawString(font, line, new Vector2(x1, y1), textColour);
                        else
                            spriteBatch.DrawString(font, line, new Vector2(x1, y1), flashColour);

                        if (flashTimeElapsed >= flashTime)
                        {
                            flash = false;
                            flashTimeElapsed = 0.00f;
                            flashTimeCounter = 0.00f;
                        }
                    }
                    else
                        spriteBatch.DrawString(font, line, new Vector2(x1, y1), textColour);


                    // Integer division: an odd LineSpacing of 25 steps by 12.
                    y1 += font.LineSpacing/2;
                }

            }
        }
        #endregion
    }
}
