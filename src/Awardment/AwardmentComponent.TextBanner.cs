using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Awardment
{
    /// <summary>
    /// This part queues awards given through AddAwardment and shows the head of that queue as a
    /// text banner for dismissTime milliseconds. That banner is drawn through Draw(SpriteBatch,
    /// SpriteFont), not by the component's own Draw.
    /// </summary>
    public partial class AwardmentComponent : Microsoft.Xna.Framework.DrawableGameComponent
    {
        Rectangle rect;
        Rectangle shadowRect;
        float time = 0;
        float dismissTime = 5;
        List<Awardment> awardmentsToDisplay;
        Texture2D gradientTexture;
        string text = "";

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
