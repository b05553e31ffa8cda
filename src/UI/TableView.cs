/*
 * Lays out a titled grid of text cells inside one rectangle and draws it. The constructor makes a
 * title Textbox 32 pixels high across the top, splits the width into columns and the rest of the
 * height into rows, and stores one Textbox per cell row by row. Draw paints the optional
 * background, the title and then every cell. The setters only change fields; they do not rebuild
 * the title or the cells.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Zap.UI
{
    class TableView
    {
        #region Fields
        protected Texture2D background;
        protected Rectangle rect;
        protected SpriteFont font;
        protected Color textColour;
        protected string text;
        protected int columns, rows;
        protected Textbox titleBox;

        /// <summary>
        /// One array per row, each holding columns cells, indexed [row][column]; protected, so only
        /// subclasses reach the cells.
        /// </summary>
        protected List<Textbox[]> textboxList = new List<Textbox[]>();

        #endregion

        #region Properties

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
        public int Columns
        {
            get
            {
                return columns;
            }
            set
            {
                columns = value;
            }
        }
        /// <summary>
        /// Draw loops over Rows and Columns as they stand at draw time.
        /// </summary>
        public int Rows
        {
            get
            {
                return rows;
            }
            set
            {
                rows = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves titleBox null and textboxList empty.
        /// </summary>
        public TableView() { }
        public TableView(Texture2D background, Rectangle rect, int columns, int rows, string title, Color textColour, SpriteFont font)
        {
            this.background = background;
            this.text = title;
            this.rect = rect;
            this.textColour = textColour;
            this.font = font;

            this.columns = columns;
            this.rows = rows;

            titleBox = new Textbox(null, title, new Rectangle(rect.X, rect.Y, rect.Width, 32), textColour, font);

            // Row arrays are made first with empty slots, then filled below.
            for (int i = 0; i < rows; i++)
                textboxList.Add(new Textbox[columns]);

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // Example: rect (100, 50, 400, 232) with 4 columns and 5 rows gives cells 100
                    // wide and (232 - 32) / 5 = 40 high; cell [1][2] lands at X 300, Y 50 + 40 +
                    // 32 = 122. Integer division leaves any remainder pixels empty at the right
                    // and bottom.
                    Rectangle newRect = rect;
                    newRect.Width = rect.Width / columns;
                    newRect.Height = (rect.Height - titleBox.Rect.Height)/ rows;
                    newRect.Y += i * newRect.Height + titleBox.Rect.Height;
                    newRect.X += j * newRect.Width ;

                    // Cells start with empty text in yellow; textColour goes only to the title.
                    textboxList[i][j] = new Textbox(null, "", newRect, Color.Yellow, font);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only issues draw calls, so spriteBatch has to be between Begin and End.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw the textbox - this is the background for the dialog box
            if (background != null)
                spriteBatch.Draw(background, rect, Color.White);

            titleBox.Draw(gameTime, spriteBatch);

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // Cells use half line spacing, so multi-line cell text packs tighter than the
                    // title.
                    textboxList[i][j].DrawHalfLineSpacing(gameTime, spriteBatch);
                }
            }
        }
        #endregion
    }
}
