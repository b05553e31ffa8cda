/*
 * Shows a menu with three difficulty entries followed by Back, using an empty title and entries
 * starting at vertical position 240. Choosing a difficulty calls LoadingScreen.Load with a new
 * GameplayScreen that pairs that difficulty with the mode given to the constructor. The three
 * handlers differ only in the Difficulty value they pass.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Zap.GamePlay;

#endregion

namespace Zap
{
    /// <summary>
    /// The difficulty screen lets the user choose how hard the game
    /// should be before it starts in the selected mode.
    /// </summary>
    class SelectDifficulty : MenuScreen
    {
        #region Fields

        /// <summary>
        /// Set once by the constructor and passed unchanged to every GameplayScreen created here.
        /// </summary>
        Mode mode;

        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectDifficulty(Mode mode)
            : base("")
        {
            // Set the mode
            this.mode = mode;

            // Create our menu entries.
            StartingPosY = 240;
            MenuEntry beginnerGameMenuEntry = new MenuEntry("Beginner");
            MenuEntry intermediateGameMenuEntry = new MenuEntry("Intermediate");
            MenuEntry expertGameMenuEntry = new MenuEntry("Expert");
            beginnerGameMenuEntry.Selected += PlayBeginnerGameMenuEntrySelected;
            intermediateGameMenuEntry.Selected += PlayIntermediateGameMenuEntrySelected;
            expertGameMenuEntry.Selected += PlayExpertGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(beginnerGameMenuEntry);
            MenuEntries.Add(intermediateGameMenuEntry);
            MenuEntries.Add(expertGameMenuEntry);

            // Entries are listed in the order they are added, so Back is added last and appears
            // below the three difficulties.
            MenuEntry backMenuEntry = new MenuEntry("Back");
            // Back reuses the inherited OnCancel handler, so this screen needs no cancel method of
            // its own.
            backMenuEntry.Selected += OnCancel;
            MenuEntries.Add(backMenuEntry);
        }
        #endregion


        #region Handle Input
        void PlayBeginnerGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The player index carried by the event is forwarded, so the game starts for the
            // player who made the choice.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                       new GameplayScreen(Zap.GamePlay.Difficulty.Beginner, mode));
        }

        void PlayIntermediateGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                       new GameplayScreen(Zap.GamePlay.Difficulty.Intermediate, mode));
        }

        void PlayExpertGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                       new GameplayScreen(Zap.GamePlay.Difficulty.Expert, mode));
        }
        #endregion
    }
}
