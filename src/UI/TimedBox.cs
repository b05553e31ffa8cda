/*
 * A textbox that flags itself for removal once it has been drawn for the given number of
 * milliseconds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Zap.UI
{
    class TimedBox : Textbox
    {
        private float time, elapsedTime;
        private bool _remove;

        public bool Remove
        {
            get { return _remove; }
        }

        public TimedBox(Texture2D background, string text, Rectangle rect, Color textColour, SpriteFont font, float time) : base(background, text, rect, textColour, font)
        {
            this.time = time;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);

            // Time counts only while Draw runs. The box is not removed here, so its owner must
            // poll Remove.
            elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
            if (elapsedTime >= time)
                _remove = true;
        }
    }
}
