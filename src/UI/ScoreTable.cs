/*
 * Lays out a titled leaderboard as rows of textboxes below a 32-pixel title. Each row holds a
 * right-aligned rank and a name-and-score text. UpdateData rebuilds every row's boxes from a new
 * array.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zap.UI
{
    class ScoreTable : TableView
    {
        public ScoreTable(Texture2D background, Rectangle rect, int columns, int rows, string title, Color textColour, SpriteFont font, string[] namesAndScores)
        {
            this.background = background;
            this.text = title;
            this.rect = rect;
            this.textColour = textColour;
            this.font = font;
            this.columns = columns;
            this.rows = rows;

            titleBox = new Textbox(null, title, new Rectangle(rect.X, rect.Y, rect.Width, 32), textColour, font);
            for (int i = 0; i < rows; i++)
                textboxList.Add(new Textbox[columns]);

            SetUpData(namesAndScores);
        }

        private void SetUpData(string[] namesAndScores)
        {
            Rectangle r = rect;
            r.Width = rect.Width / columns;
            // Rows share the space under the title; for example, a height of 352 with 10 rows
            // gives 32-pixel rows.
            r.Height = (rect.Height - titleBox.Rect.Height) / rows;

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    r.Y = (i * r.Height) + titleBox.Rect.Height + rect.Y;
                    if (j == 0)
                    {
                        // The rank column is 32 pixels wide and numbered from 1.
                        r.Width = 32;
                        r.X = rect.X;
                        textboxList[i][j] = new Textbox(null, (i + 1).ToString(), r, Color.Yellow, font);
                        textboxList[i][j].Alignment = Alignment.Right;
                    }
                    else if (j == 1)
                    {
                        // The name box spans the whole table width from the left edge, so it
                        // overlaps the rank column. Only columns 0 and 1 are filled.
                        r.Width = rect.Width;
                        r.X = rect.Left;
                        // Null entries, and entries with an empty name and a zero score, become a
                        // placeholder written back into the caller's array. The array needs at
                        // least as many entries as there are rows.
                        if (namesAndScores[i] == null || namesAndScores[i] == "\n0")
                            namesAndScores[i] = "PLAYER" + "\n" + "0";
                        textboxList[i][j] = new Textbox(null, namesAndScores[i], r, Color.Yellow, font);
                    }
                }
            }
        }

        public void UpdateData(string[] namesAndScores)
        {
            SetUpData(namesAndScores);
        }
    }
}
