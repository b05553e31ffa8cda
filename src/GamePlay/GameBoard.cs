/*
 * Keeps a grid of Gem objects, indexed [x, y] with x below ArraySizeX and y below ArraySizeY,
 * along with every gem texture and the board background. LoadContent must run before AddGem,
 * because AddGem hands the loaded textures to each new Gem and those fields are null until then.
 * AddGem fills only empty cells, Reset empties the whole grid, and Update and Draw walk every
 * occupied cell. Update clears each gem's Shake and Selected flags before calling the gem's own
 * Update. Draw issues sprite draws without calling Begin or End, so the caller must already have
 * begun the SpriteBatch.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Zap.GamePlay
{
    class GameBoard
    {
        // Private members
        Texture2D redGem;
        Texture2D greenGem;
        Texture2D blueGem;
        Texture2D yellowGem;
        Texture2D bombGem;
        Texture2D timeGem;
        Texture2D timeGlowGem;
        Texture2D redShockGem;
        Texture2D greenShockGem;
        Texture2D blueShockGem;
        Texture2D yellowShockGem;
        Texture2D bombShockGem;
        Texture2D redBlinkGem;
        Texture2D greenBlinkGem;
        Texture2D blueBlinkGem;
        Texture2D yellowBlinkGem;
        Texture2D bombBlinkGem;
        Texture2D bombGlowGem;
        Texture2D gameBoard;

        
        // Protected members
        protected GraphicsDevice device;
        /// <summary>
        /// Default grid of 10 by 18 cells; the three-argument constructor overwrites these before
        /// it allocates the array, because field initializers run before the constructor body.
        /// </summary>
        protected int arraySizeX = 10;
        protected int arraySizeY = 18;
        /// <summary>
        /// The first index runs over arraySizeX and the second over arraySizeY; a null entry is an
        /// empty cell.
        /// </summary>
        protected Gem[,] boardArray; // Collection of boardGems
        protected RenderTarget2D renderTarget;
        //Properties
        public Texture2D RedGem { get { return redGem; } }
        public Texture2D GreenGem { get { return greenGem; } }
        public Texture2D BlueGem { get { return blueGem; } }
        public Texture2D YellowGem { get { return yellowGem; } }
        public Texture2D BombGem { get { return bombGem; } }
        public Texture2D TimeGem { get { return timeGem; } }
        public Texture2D TimeGlowGem { get { return timeGlowGem; } }
        public Texture2D RedShockGem { get { return redShockGem; } }
        public Texture2D GreenShockGem { get { return greenShockGem; } }
        public Texture2D BlueShockGem { get { return blueShockGem; } }
        public Texture2D YellowShockGem { get { return yellowShockGem; } }
        public Texture2D BombShockGem { get { return bombShockGem; } }
        public Texture2D RedBlinkGem { get { return redBlinkGem; } }
        public Texture2D GreenBlinkGem { get { return greenBlinkGem; } }
        public Texture2D BlueBlinkGem { get { return blueBlinkGem; } }
        public Texture2D YellowBlinkGem { get { return yellowBlinkGem; } }
        public Texture2D BombBlinkGem { get { return bombBlinkGem; } }
        public Texture2D BombGlowGem { get { return bombGlowGem; } }
        public int ArraySizeX { get { return arraySizeX; } }
        public int ArraySizeY { get { return arraySizeY; } }
        public Gem[,] BoardArray { get { return boardArray; } }
        public RenderTarget2D RenderTarget { get { return renderTarget; } }



        /// <summary>
        /// Class constructor.
        /// </summary>
        public GameBoard(GraphicsDevice device)
        {
            // Allocated with the default 10 by 18 size from the field initializers, so every cell
            // starts empty.
            boardArray = new Gem[arraySizeX, arraySizeY];
            this.device = device;
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public GameBoard(GraphicsDevice device, int sizeX, int sizeY)
        {
            arraySizeX = sizeX;
            arraySizeY = sizeY;
            boardArray = new Gem[sizeX, sizeY];
            this.device = device;
        }

        /// <summary>
        /// Reset board Array
        /// </summary>
        public void Reset()
        {
            // Replaces the array rather than clearing it, so a reference taken earlier from
            // BoardArray still points to the old gems.
            boardArray = new Gem[arraySizeX, arraySizeY];
        }

        /// <summary>
        /// Add a new gem to the board.
        /// </summary>
        public bool AddGem(GemType gemType, int posX, int posY)
        {
            // Only add the gem to the board matrix when it is empty.
            if (boardArray[posX, posY] == null)
            {
                // Each colour gem gets its matching shock and blink textures; the bomb also gets a
                // glow texture, while the time gem gets only a glow texture and no shock or blink
                // one.
                switch (gemType)
                {
                    case GemType.Red:
                        boardArray[posX, posY] = new Gem(posX, posY, Color.Red, redGem, GemType.Red);
                        boardArray[posX, posY].ShockTexture = redShockGem;
                        boardArray[posX, posY].BlinkTexture = redBlinkGem;
                        break;
                    case GemType.Green:
                        boardArray[posX, posY] = new Gem(posX, posY, Color.Green, greenGem, GemType.Green);
                        boardArray[posX, posY].ShockTexture = greenShockGem;
                        boardArray[posX, posY].BlinkTexture = greenBlinkGem;
                        break;
                    case GemType.Blue:
                        boardArray[posX, posY] = new Gem(posX, posY, Color.Blue, blueGem, GemType.Blue);
                        boardArray[posX, posY].ShockTexture = blueShockGem;
                        boardArray[posX, posY].BlinkTexture = blueBlinkGem;
                        break;
                    case GemType.Yellow:
                        boardArray[posX, posY] = new Gem(posX, posY, Color.Yellow, yellowGem, GemType.Yellow);
                        boardArray[posX, posY].ShockTexture = yellowShockGem;
                        boardArray[posX, posY].BlinkTexture = yellowBlinkGem;
                        break;
                    case GemType.Bomb:
                        boardArray[posX, posY] = new Gem(posX, posY, Color.DarkBlue, bombGem, GemType.Bomb);
                        boardArray[posX, posY].ShockTexture = bombShockGem;
                        boardArray[posX, posY].BlinkTexture = bombBlinkGem;
                        boardArray[posX, posY].GlowTexture = bombGlowGem;
                        break;
                    case GemType.Time:
                        boardArray[posX, posY] = new Gem(posX, posY, Color.Pink, timeGem, GemType.Time);
                        boardArray[posX, posY].GlowTexture = timeGlowGem;
                        break;
                    // Any other GemType value falls back to a red gem, so the stored gem's type is
                    // Red rather than the value passed in.
                    default:
                        boardArray[posX, posY] = new Gem(posX, posY, Color.Red, redGem, GemType.Red);
                        boardArray[posX, posY].ShockTexture = redShockGem;
                        boardArray[posX, posY].BlinkTexture = redBlinkGem;
                        break;
                }
                // Returns true only for a newly placed gem; an occupied cell is left untouched and
                // gives false, and a position outside the grid has already thrown
                // IndexOutOfRangeException at the null check above.
                return true;
            }
            else return false;
        }


        /// <summary>
        /// Loads the game content.
        /// </summary>
        public virtual void LoadContent(ContentManager content)
        {
            // Load the gem textures.
            redGem = content.Load<Texture2D>("Zap//Gems//Red");
            greenGem = content.Load<Texture2D>("Zap//Gems//Green");
            blueGem = content.Load<Texture2D>("Zap//Gems//Blue");
            yellowGem = content.Load<Texture2D>("Zap//Gems//Yellow");
            bombGem = content.Load<Texture2D>("Zap//Gems//Bomb");
            redShockGem = content.Load<Texture2D>("Zap//Gems//Red_Shock");
            greenShockGem = content.Load<Texture2D>("Zap//Gems//Green_Shock");
            blueShockGem = content.Load<Texture2D>("Zap//Gems//Blue_Shock");
            yellowShockGem = content.Load<Texture2D>("Zap//Gems//Yellow_Shock");
            bombShockGem = content.Load<Texture2D>("Zap//Gems//Bomb_Shock");
            blueBlinkGem = content.Load<Texture2D>("Zap//Gems//Blue_Blink");
            greenBlinkGem = content.Load<Texture2D>("Zap//Gems//Green_Blink");
            redBlinkGem = content.Load<Texture2D>("Zap//Gems//Red_Blink");
            yellowBlinkGem = content.Load<Texture2D>("Zap//Gems//Yellow_Blink");
            bombBlinkGem = content.Load<Texture2D>("Zap//Gems//Bomb_Blink");
            bombGlowGem = content.Load<Texture2D>("Zap//Gems//Bomb_Glow");
            timeGem = content.Load<Texture2D>("Zap//Gems//Time");
            timeGlowGem = content.Load<Texture2D>("Zap//Gems//Time_Glow");

            gameBoard = content.Load<Texture2D>("Zap//BoardBackground");

            // Sized from the red gem texture, so this must come after the loads above; with
            // 32-pixel-square gems the default 10 by 18 grid gives a 320 by 576 target.
            renderTarget = new RenderTarget2D(device, arraySizeX * redGem.Width, arraySizeY * redGem.Height);
        }

        /// <summary>
        /// Update all gems in the board array
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            // The loops use the stored sizes, which match the array as allocated by the
            // constructors and Reset.
            for (int x = 0; x < arraySizeX; x++)
            {
                for (int y = 0; y < arraySizeY; y++)
                {
                    if (boardArray[x, y] != null)
                    {
                        // Reset the selected state of the gems.
                        boardArray[x, y].Shake = false;
                        // Both flags are cleared before the gem updates, so a shake or selection
                        // lasts only until the next call here unless something sets it again after
                        // this Update.
                        boardArray[x, y].Selected = false;
                        boardArray[x, y].Update(gameTime);
                    }
                }
            }
        }


        /// <summary>
        /// Draw the game board.
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 pos, Color colour)
        {
            Color transparentColour = Color.CornflowerBlue;
            transparentColour.A = 0;
            
            // Draw the game board background.

            Rectangle boardRect = new Rectangle(0, 0, arraySizeX * 32, arraySizeY * 32);

            // The source rectangle assumes 32-pixel cells whatever the gem texture size, so only
            // the top-left part of the background matching the grid is drawn, for example 320 by
            // 576 for a 10 by 18 board, placed at pos with no rotation or scaling.
            spriteBatch.Draw(gameBoard, pos, boardRect, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

            // Draw the gems
            foreach (Gem gem in boardArray)
            {
                if (gem != null)
                {
                    // A foreach over a 2D array varies the last index fastest, so gems are drawn
                    // through every y for each x in turn and later ones land on top; pos and
                    // colour are passed through unchanged.
                    gem.Draw(gameTime, spriteBatch, pos, colour);
                }
            }
        }


    }
}
