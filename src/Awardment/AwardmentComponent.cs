using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Awardment
{
    /// <summary>
    /// Queues earned awards and shows the head of the queue as a banner for dismissTime
    /// milliseconds. The banner is drawn through Draw(SpriteBatch, SpriteFont), not by the
    /// component's own Draw.
    /// </summary>
    public class AwardmentComponent : Microsoft.Xna.Framework.DrawableGameComponent
    {
        Rectangle rect;
        Rectangle shadowRect;
        float time = 0;
        float dismissTime = 5;
        List<Awardment> awardmentsToDisplay;
        Texture2D gradientTexture;
        string text = "";
        public event EventHandler SaveEvent;

        public AwardmentComponent(Game game, Rectangle rect, float time)
            : base(game)
        {
            this.rect = rect;
            // In milliseconds, because Update subtracts ElapsedGameTime.TotalMilliseconds.
            dismissTime = time;
            awardmentsToDisplay = new List<Awardment>();
            shadowRect = new Rectangle(rect.X + 8, rect.Y + 8, rect.Width, rect.Height);
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // A positive time means the head of the queue is showing, so the queue cannot be empty
            // here.
            if (time > 0)
            {
                text = "Congratulations! You've earned the " + awardmentsToDisplay[0].Title + " award!";
                time -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else if (awardmentsToDisplay.Count > 0)
            {
                // When time runs out, the head is dropped and a save is raised. An award added
                // without display while nothing was showing is removed here without ever being
                // shown.
                awardmentsToDisplay.RemoveAt(0);
                NotifyChange();
                if (awardmentsToDisplay.Count > 0)
                {
                    text = "Congratulations! You've earned the " + awardmentsToDisplay[0].Title + " award!";
                    time = dismissTime;
                }
            }
        }

        public void AddAwardment(Awardment awardment, bool displayAwardment)
        {
            awardmentsToDisplay.Add(awardment);
            // Marked awarded whether or not it is displayed.
            awardment.Awarded = true;

            if (displayAwardment)
            {
                // Starts the banner only when none is showing. Otherwise the award waits in the
                // queue until earlier ones expire.
                if (time <= 0)
                {
                    text = "Congratulations! You've earned the " + awardmentsToDisplay[0].Title + " award!";
                    time = dismissTime;
                }
                // Awards added without display raise the save event only later, when Update
                // removes them.
                NotifyChange();
            }
        }

        private void NotifyChange()
        {
            if (SaveEvent != null)
                SaveEvent(this, new EventArgs());
        }

        /// <summary>
        /// Allows the game component to draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        protected override void LoadContent()
        {
            gradientTexture = Game.Content.Load<Texture2D>("gradient");
            base.LoadContent();
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont spriteFont)
        {
            // Nothing is drawn once time reaches zero or below. The caller must have Begin already
            // called on spriteBatch.
            if (time > 0)
            {
                spriteBatch.Draw(gradientTexture, rect, Color.White);
                spriteBatch.DrawString(spriteFont, text, new Vector2(rect.X + 8, rect.Y + 8), Color.White);
            }
        }
    }
}
