using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;
using EasyStorage;
using Awardment;

namespace Zap
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// The currently selected menu entry.
        /// </summary>
        int selectedEntry = 0;

        /// <summary>
        /// The text shown at the top of the menu
        /// </summary>
        string menuTitle;

        /// <summary>
        /// Gets or sets the text used for the menu title
        /// </summary>
        public string MenuTitle
        {
            get { return menuTitle; }
            set { menuTitle = value; }
        }


        /// <summary>
        /// The list of entries.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }


        /// <summary>
        /// All of the menu items, currently being shown
        /// </summary>
        List<MenuEntry> menuEntries = new List<MenuEntry>();

        /// <summary>
        /// gets and sets the starting point of the y for the menu entries
        /// </summary>
        float startingPosY = 175;

        /// <summary>
        /// gets or sets the starting pos y for the menu entry
        /// </summary>
        public float StartingPosY
        {
            get { return startingPosY; }
            set { startingPosY = value; }
        }

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor for the menu screen.  It fades in and out in half a second.
        /// </summary>
        /// <param name="menuTitle">The menu title.</param>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

        }



        #endregion

        #region Handle Input


        /// <summary>
        /// Handles input for the menu screen.
        /// </summary>
        /// <param name="input">The current state of the user's input.</param>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry.


            if (input.IsMenuUp(ControllingPlayer))
            {
                // With at least one entry, moving past the first entry wraps to the last, and
                // moving past the last wraps to the first.
                selectedEntry--;

                if (selectedEntry < 0)
                {
                    selectedEntry = menuEntries.Count - 1;
                }

            }

            // Move to the next menu entry.

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = 0;
                }

            }

           


            // Select is checked before cancel, so if both arrive in one frame only select is
            // handled.
            PlayerIndex playerIndex;

            // Accept or cancel the menu.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }

        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Here the base MenuScreen simply passes the chosen entry on to
            // the respective screen, however any derived classes that want to
            // intercept this event and change their behaviour may do.


            menuEntries[entryIndex].OnSelectEntry(playerIndex);

           
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {

            // Routing through the virtual overload means a derived screen's OnCancel override also
            // runs when an entry such as Back uses this handler.
            OnCancel(e.PlayerIndex);

        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Allows the screen the chance to position the menu entries. By default
        /// all menu entries are lined up in a vertical list, centered on the screen.
        /// </summary>
        protected virtual void UpdateMenuEntryLocations()
        {
            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);


            // Entries stack downward from StartingPosY, each one lower by the previous entry's
            // height.
            Vector2 position = new Vector2(0, startingPosY);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];



                // Each entry is centered horizontally by its own width.
                position.X = ScreenManager.GraphicsDevice.Viewport.Width / 2 - menuEntry.GetWidth(this) / 2;

                // Entries slide in from the left and leave to the right. At transition position
                // 0.5 the offset is 0.25, which is 64 pixels left while appearing and 128 pixels
                // right while leaving.
                if (ScreenState == ScreenState.TransitionOn)
                    position.X -= transitionOffset * 256;
                else
                    position.X += transitionOffset * 512;



                // set the entry's position
                menuEntry.Position = position;



                position.Y += menuEntry.GetHeight(this);
            }
        }


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Only the active screen shows a highlighted entry.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);

            }
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // make sure our entries are in the right place before we draw them
            UpdateMenuEntryLocations();


            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            spriteBatch.Begin();

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

              
                // Entries draw inside this screen's Begin and End, so they must not call Begin
                // themselves.
                menuEntry.Draw(this, isSelected, gameTime);
            }

            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // Draw the menu title centered on the screen
            Vector2 titlePosition = new Vector2(graphics.Viewport.Width / 2, 90);
            // The origin is the text's center, so the title is centered on the viewport's middle
            // at Y 90 and slides up to 100 pixels upward during transitions.
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            // The grey title fades together with the screen's transition alpha.
            Color titleColor =  new Color(192, 192, 192) * TransitionAlpha;
            float titleScale = 1.25f;

            titlePosition.Y -= transitionOffset * 100;

            spriteBatch.DrawString(font, menuTitle, titlePosition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }


        #endregion
    }
}
