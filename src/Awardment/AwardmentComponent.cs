using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Awardment
{
    #region Awardment Component
    public partial class AwardmentComponent : DrawableGameComponent
    {
        /// <summary>
        /// Milliseconds the award at the head of the queue has been on screen. Reset to 0 each time
        /// that award is removed.
        /// </summary>
        protected float elapsedTime;
        //Time for which the awardment will be displayed
        protected Texture2D backGround;
        //Background of the awardment
        protected ContentManager content;
        //content manager to let reference other contents.
        protected SoundEffect sound;
        //initializing sound.
        protected Rectangle posRect;
        //Determining the position where the message is displayed.
        protected static Awardment[] awardmentList;
        //List of the awardment.
        private SpriteBatch spriteBatch;
        //initializing the sprite batch.
        public static Awardment[] AwardmentList
        {
            get { return awardmentList; }
            set { awardmentList = value; }
        }




        private SpriteFont font;
        //Initializing the Sprite Font.

        public event EventHandler SaveEvent;


        /// <summary>
        /// True while the head award's sound has not played yet. It is set back to true on removal,
        /// so each queued award plays the sound once.
        /// </summary>
        protected bool playSound = true;
        //Determining the sound for the awardment.

        private float duration = 3000;
        //Determining the duration


        public AwardmentComponent(Game game, Rectangle rect, float duration)
            : base(game)
        {
            posRect = rect;
            //Rectangle boundary stating the location for where to display the awardment.
            this.duration = duration;
            //initializing the duration.
            this.rect = rect;
            // In milliseconds, because Update subtracts ElapsedGameTime.TotalMilliseconds.
            dismissTime = duration;
            awardmentsToDisplay = new List<Awardment>();
            shadowRect = new Rectangle(rect.X + 8, rect.Y + 8, rect.Width, rect.Height);
        }

        public override void Initialize()
        {
            base.Initialize();
            //base to initialize the external contents.
        }

        protected override void LoadContent()
        {
            content = Game.Content;
            //loading the content manager to refence other contents.

            spriteBatch = new SpriteBatch(GraphicsDevice);
            //loading the spritebatch to batch up the sprite.

            backGround = content.Load<Texture2D>("Awadment\\Awadment");
            //loading the background of the awardment.

            font = content.Load<SpriteFont>("Awadment\\awardfont");
            //loading the sprite font for the awardment.

            sound = content.Load<SoundEffect>("Awadment\\Sound");
            //loading the sound for awardment.

            gradientTexture = Game.Content.Load<Texture2D>("gradient");
            base.LoadContent();
        }

        /// <summary>
        /// Shows the queued awards one at a time, each for duration ms. SaveEvent is raised only
        /// when the last queued award is removed, not once per award.
        /// </summary>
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

            if (awardmentToAwardList.Count > 0)
            {
                if (playSound)
                {
                    // Saves the master volume and restores it right after Play, so the award sound
                    // plays at full volume without changing the volume for other sounds.
                    float masterVol = SoundEffect.MasterVolume;

                    SoundEffect.MasterVolume = 1;

                    sound.Play();
                    SoundEffect.MasterVolume = masterVol;
                    playSound = false;
                    //playing the sound
                }

                elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
                //keeping track of the elapsed time

                if (elapsedTime >= duration)
                {
                    playSound = true;
                    // Drops the award just shown. The next one, if any, starts from zero time with
                    // its sound re-armed.
                    awardmentToAwardList.RemoveAt(0);
                    elapsedTime = 0;
                    // Raised only when the queue becomes empty, so several awards earned together
                    // lead to one save.
                    if (awardmentToAwardList.Count <= 0)
                    {
                        if (SaveEvent != null)
                        {
                            SaveEvent(this, null);
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws only the head award. The box is title width + 20 wide and centred in posRect. For
        /// example, with posRect (0,0,480,100) and a 200-wide title, the box is 220 wide at X = 0 +
        /// 240 - 110 = 130.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (awardmentToAwardList.Count > 0)
            {
                float titleStringWidth = font.MeasureString(awardmentToAwardList[0].Title).X;
                //getting the string width from the font.
                float titleStringHeight = font.MeasureString(awardmentToAwardList[0].Title).Y;
                //getting the string height from the font.
                spriteBatch.Begin();
                //Batching up the sprite.

                Rectangle drawRect = new Rectangle(0, 0, (int)(titleStringWidth + 20), backGround.Height);
                drawRect.X = posRect.Left + (posRect.Width / 2 - drawRect.Width / 2);
                drawRect.Y = posRect.Top + (posRect.Height / 2 - drawRect.Height / 2);

                float drawY = drawRect.Y;
                float drawX = drawRect.X;
                if (awardmentToAwardList[0].Icon != null)
                {
                    // The icon adds its width + 10 to the box, and the box is centred again on the
                    // new width.
                    drawRect.Width += awardmentToAwardList[0].Icon.Width + 10;

                    drawRect.X = posRect.Left + (posRect.Width / 2 - drawRect.Width / 2);
                    spriteBatch.Draw(backGround, drawRect, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(awardmentToAwardList[0].Icon, new Vector2(drawRect.X + 10, drawRect.Y + awardmentToAwardList[0].Icon.Height / 2), Microsoft.Xna.Framework.Color.White);
                    drawY = drawRect.Y;
                    drawX = drawRect.X;

                    // Centres the title in the part of the box right of the icon. For example,
                    // with the 200 title, a 40 icon gives width 270 and X 105, so drawX = 105 +
                    // 110 - 100 + 50 = 165.
                    drawX += ((drawRect.Width - (awardmentToAwardList[0].Icon.Width + 10)) / 2) - titleStringWidth / 2;
                    drawX += awardmentToAwardList[0].Icon.Width + 10;

                    drawY += drawRect.Height / 2 - titleStringHeight / 2;
                }
                else
                {
                    spriteBatch.Draw(backGround, drawRect, Microsoft.Xna.Framework.Color.White);
                    drawY += drawRect.Height / 2 - titleStringHeight / 2;

                    drawX += drawRect.Width / 2 - titleStringWidth / 2;
                }

                spriteBatch.DrawString(font, awardmentToAwardList[0].Title, new Vector2(drawX, drawY), Microsoft.Xna.Framework.Color.White);

                spriteBatch.End();
                //End to match the batch.
            }
            base.Draw(gameTime);
        }


        /// <summary>
        /// The id must be a valid index into AwardmentList, which must be set first. The Awarded
        /// flag keeps an award from being queued twice. The queue is static, so it is shared by
        /// every component.
        /// </summary>
        public static void AwardAwardment(int id)
        {
            if (!AwardmentList[id].Awarded)
            {
                awardmentToAwardList.Add(AwardmentList[id]);
                AwardmentList[id].Awarded = true;
            }
        }

        /// <summary>
        /// A FIFO queue: Draw and Update work only on element 0.
        /// </summary>
        protected static List<Awardment> awardmentToAwardList = new List<Awardment>();
    }
    #endregion Awardment Component
}
