using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zap.GamePlay
{
    /// <summary>
    /// A gem fragment that accelerates along its velocity once spawned and is drawn in dark grey.
    /// </summary>
    class GemParticle
    {
        /// <summary>
        /// Sprite instance.
        /// </summary>
        private Texture2D texture;

        /// <summary>
        /// Position of the GemParticle.
        /// </summary>
        private Vector2 position;

        /// <summary>
        /// Public property for position.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Velocity of the GemParticle.
        /// </summary>
        private Vector2 velocity;

        
        /// <summary>
        /// This multiplies the velocity component-wise. Its X of 0 means the particle never moves
        /// sideways, whatever velocity it was given.
        /// </summary>
        Vector2 acceleration = new Vector2(0, 3);


        /// <summary>
        /// Colour of the GemParticle.
        /// </summary>
        private Color colour = Color.DarkGray;

        /// <summary>
        /// Time the GemParticle has been on the screen.
        /// </summary>
        private float time;

        /// <summary>
        /// Constructs a GemParticle.
        /// </summary>
        public GemParticle(Texture2D texture, Vector2 velocity, Vector2 position)
        {
            this.velocity = velocity;
            this.position = position;
            
            this.texture = texture;
        }

        /// <summary>
        /// Update the GemParticle.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            time +=(float)gameTime.ElapsedGameTime.TotalSeconds;
            // The step grows with age. With velocity Y 10 at 0.5 seconds old, this frame moves 10
            // * 0.5 * 3 = 15 pixels, so the motion depends on frame rate.
            position +=(velocity*time)*acceleration;
        }

        /// <summary>
        /// Draw the GemParticle.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // A particle without a texture still moves but draws nothing.
            if(texture!=null)
            {
                // The caller must have begun the sprite batch.
                spriteBatch.Draw(texture, position, colour);
            }
        }
    }
}
