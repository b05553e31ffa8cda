/*
 * Represents one gem sprite on a grid and draws it with blink, shake and glow effects. Setting a
 * grid index sets the pixel position to that index times the texture size, and Draw adds a caller
 * offset on top of it. Shake jitter and glow alpha come from static fields that all gems share, so
 * UpdateStatic moves them for every gem at once. Each gem keeps its own blink countdown, and that
 * countdown advances only while the gem is being drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zap.GamePlay
{
    class Gem
    {
        #region Static Variables
        /// <summary>
        /// Shared by all gems and used only to stagger each gem's first blink in the constructor.
        /// </summary>
        static Random rand = new Random();
        static Color alphaColour = Color.White;

        /// <summary>
        /// alphaValue moves by fadeIncrement on each UpdateStatic call and can step just past the 0
        /// to 255 bounds before reversing: 1, 4, ..., 253, 256, then down to -2.
        /// </summary>
        static int alphaValue = 1;
        static int fadeIncrement = 3;

        /// <summary>
        /// shakeValue runs 0.3, 0.6, 0.9, 1.2, then reverses and swings down to about -1.2. The
        /// pace is set per UpdateStatic call, not by elapsed time.
        /// </summary>
        static float shakeValue = 0.0f;
        static float shakeIncrement = 0.3f;
        #endregion

        #region Instance Variables
        private int arrayX, arrayY;
        private bool selected, canBeRemoved;
        private Texture2D texture;
        private Texture2D shockTexture;
        private float blinkTimer;
        private bool blink;
        private Texture2D blinkTexture;
        private Texture2D glowTexture;
        private Color colour;
        private Vector2 position;
        private bool drop;
        private bool shake;
        private GemType type;
        #endregion

        #region Getters / Setters
        public int ArrayX
        {
            get { return arrayX; }
            set 
            { 
                arrayX = value;
                // Recomputes the pixel position from the cell, so any value set through Position
                // is overwritten. This needs texture to be set.
                position = new Vector2(arrayX * texture.Width, arrayY * texture.Height);
            }
        }

        public int ArrayY
        {
            get { return arrayY; }
            set 
            { 
                arrayY = value;
                position = new Vector2(arrayX * texture.Width, arrayY * texture.Height);
            }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public bool CanBeRemoved
        {
            get { return canBeRemoved; }
            set { canBeRemoved = value; }
        }

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public Texture2D ShockTexture
        {
            get { return shockTexture; }
            set { shockTexture = value; }
        }

        public Texture2D BlinkTexture
        {
            // Falls back to the base texture when no blink texture is set, so callers still get a
            // drawable texture.
            get 
            {
                if (blinkTexture == null)
                    return texture;
                else
                    return blinkTexture;
            }
            set { blinkTexture = value; }
        }

        public Texture2D GlowTexture
        {
            get { return glowTexture; }
            set { glowTexture = value; }
        }

        public Color Colour
        {
            get { return colour; }
            set { colour = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public bool Drop
        {
            get { return drop; }
            set { drop = value; }
        }

        public bool Shake
        {
            get { return shake; }
            set { shake = value; }
        }

        public GemType GemType
        {
            get { return type; }
        }
        #endregion

        #region Constructors
        public Gem(int arrayX, int arrayY, Color gemColour, Texture2D texture, GemType type)
        {
            this.arrayX = arrayX;
            this.arrayY = arrayY;
            this.texture = texture;
            this.colour = gemColour;
            selected = false;
            canBeRemoved = false;
            this.type = type;
            position = new Vector2(arrayX * texture.Width, arrayY * texture.Height);
            // Random start between 0 and 29999 ms, so gems created together do not blink in step.
            blinkTimer = rand.Next(30000);
        }
        #endregion

        #region Stying Code

        /// <summary>
        /// The gameTime argument is not read, so each call moves both shared effects by one fixed
        /// step.
        /// </summary>
        public static void UpdateStatic(GameTime gameTime)
        {
            shakeValue += shakeIncrement;
            if (shakeValue >= 1.0f || shakeValue <= -1.0f)
                shakeIncrement *= -1;

            alphaValue += fadeIncrement;

            if (alphaValue >= 255 || alphaValue <= 0)
                fadeIncrement *= -1;

            alphaColour = new Color(255, 255, 255, alphaValue);
        }

        public void Update(GameTime gameTime)
        {
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 pos, Color colour)
        {
            // Countdown in milliseconds. Once it drops below zero the gem shows its blink frame
            // until the timer reaches -500, then it resets to 30000. A blink therefore lasts about
            // half a second, roughly every thirty seconds of drawing.
            blinkTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (blinkTimer < 0)
            {
                blink = true;
                if (blinkTimer <= -500)
                {
                    blinkTimer = 30000;
                    blink = false;
                }
            }
            else
                blink = false;

            // Adds the caller's offset to the grid position. When the gem's cell is 0,0, the
            // offset alone is the screen position.
            Vector2 p = position;
            p += pos;

            if (shake)
            {
                // Moves X and Y in opposite directions by the shared shake value, which gives a
                // diagonal jitter.
                p.X += shakeValue;
                p.Y += shakeValue * -1;
            }

            // This reads the colour parameter, which shadows the Colour field, so the tint always
            // comes from the caller.
            Color drawColour = colour;

            // When a glow texture exists, the glow is drawn first underneath. The main sprite then
            // takes the shared pulsing alpha, so it fades in and out over the glow.
            if (glowTexture != null)
            {
                // use the alpha shader color
                drawColour.A = alphaColour.A;
                spriteBatch.Draw(glowTexture, p, colour);
            }

            // Shaking takes priority over blinking, and each special texture falls back to the
            // base texture when unset.
            if (shake)
            {
                if (shockTexture != null)
                    spriteBatch.Draw(shockTexture, p, drawColour);
                else
                    spriteBatch.Draw(texture, p, drawColour);
            }
            else
            {
                if (blink)
                {
                    if (blinkTexture != null)
                        spriteBatch.Draw(blinkTexture, p, drawColour);
                    else
                        spriteBatch.Draw(texture, p, drawColour);
                }
                else
                    spriteBatch.Draw(texture, p, drawColour);
            }
        }
        #endregion
    }
}
