/*
 * Draws one text menu item whose size pulses while it is selected, with two blinking gems beside
 * the selected one. Update eases a 0 to 1 selection fade that scales the pulse. Draw reads the
 * screen's transition alpha and font. The gems are static and shared by every entry, so
 * LoadContent must run before any gems will appear.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Zap.GamePlay;

namespace Zap
{
    class MenuEntry
    {
        #region Fields
        string text;
        /// <summary>
        /// 0 when unselected and 1 when fully selected; it scales the pulse amplitude.
        /// </summary>
        float selectionFade;
        Vector2 position;

        static Texture2D selectedTexture;

        static Gem selectedGemOne;
        static Gem selectedGemTwo;

        bool drawSelectionImages = true;
        #endregion

        #region Properties
        public bool DrawSelectionImages 
        {
            get { return drawSelectionImages; }
            set { drawSelectionImages = value; }
        }


        /// <summary>
        /// Make the text public so the sreen can reference it
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        #endregion
        #region Event Handling
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Raises Selected with the given player, and does nothing when no handler is attached.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public MenuEntry(string text)
        {
            this.text = text;
        }
        #endregion

        public static void LoadContent(ContentManager contentManager)
        {
            selectedTexture = contentManager.Load<Texture2D>("Zap//Gems//Yellow");
            // Both gems sit at cell 0,0, so the offset passed to Gem.Draw is their screen
            // position. Each gem gets its own random blink start.
            selectedGemOne = new Gem(0, 0, Color.White, selectedTexture, GemType.None);
            selectedGemOne.BlinkTexture = contentManager.Load<Texture2D>("Zap//Gems//Yellow_Blink");

            selectedGemTwo = new Gem(0 , 0, Color.White, selectedTexture, GemType.None);
            selectedGemTwo.BlinkTexture = contentManager.Load<Texture2D>("Zap//Gems//Yellow_Blink");
        }

        #region Update and Draw
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // At four units per second, a full fade in or out takes a quarter of a second.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        public virtual void Draw(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // Draw the selected entry in yellow, otherwise white.
            Color colour = isSelected ? Color.Yellow : Color.White;

            // Pulsate the size of the selected menu entry.
            double time = gameTime.TotalGameTime.TotalSeconds;

            float pulsate = (float)Math.Sin(time * 6) + 1;

            // pulsate ranges from 0 to 2, so a fully selected entry scales between 1 and 1.1. At
            // selectionFade 0 the scale stays at 1.
            float scale = 1 + pulsate * 0.05f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            colour *= screen.TransitionAlpha;

            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            // Measure the text width so we can draw the images
            float width = font.MeasureString(text).X;
            // Origin is the text's centre. Adding origin.X to the draw position keeps the left
            // edge at position.X while the text scales about its middle.
            Vector2 origin = new Vector2(width / 2, font.LineSpacing / 2);

            // Draw text, centered on the middle of each line.

            spriteBatch.DrawString(font, text, new Vector2(position.X + origin.X, position.Y), colour ,0 , origin, scale, SpriteEffects.None, 0);

            // The gems go 42 pixels left of the text and 10 pixels past its unscaled width, raised
            // by a quarter of the line spacing.
            if (isSelected && DrawSelectionImages && selectedGemOne != null && selectedGemTwo != null)
            {
                selectedGemOne.Draw(gameTime, spriteBatch, new Vector2(position.X - 42, position.Y - origin.Y/2), Color.White);
                selectedGemTwo.Draw(gameTime, spriteBatch, new Vector2(position.X + width + 10, position.Y - origin.Y / 2), Color.White);
            }
        }
        #endregion

        #region Helper Methods
        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }

        public virtual int GetWidth(MenuScreen screen)
        {
            // Uses the unscaled measured width, so the pulse is not included.
            return (int)screen.ScreenManager.Font.MeasureString(Text).X;
        }
        #endregion
    }
}
