using Microsoft.Xna.Framework.Graphics;

namespace Awardment
{
    /// <summary>
    ///  Represents an awardment in the game - an award the player can achieve.
    /// </summary>
    public class Awardment
    {        
        protected string title;
        protected string text;
        protected Texture2D icon;
        /// <summary>
        /// Starts false. Awarded is the only state that changes after construction, and
        /// AwardmentComponent.AddAwardment sets it whether or not the award is shown.
        /// </summary>
        protected bool awarded;

        // Properties so gives public access to status when needed
        public string Title { get { return title; } }
        public string Text { get { return text; } }
        public Texture2D Icon { get { return icon; } }
        public bool Awarded { get { return awarded; } set { awarded = value; } }

        /// <summary>
        /// Base class constructor - takes: string Title, string Text, and Texture2D icon
        /// </summary>
        public Awardment(string title, string text, Texture2D icon)
        {
            this.title = title;
            this.text = text;
            this.icon = icon;
        }
    }
}
