using Awardment;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Zap.GamePlay;

namespace Zap
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen()
            : base("Paused")
        {
            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            // The entries are created in one order and added in another. The Add order sets the
            // on-screen order, which puts How to play above Options.
            MenuEntry trophyMenuEntry = new MenuEntry("Trophies");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry howToPlayEntry = new MenuEntry("How to play");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            trophyMenuEntry.Selected += AwardmentsEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            howToPlayEntry.Selected += HowToPlayMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(trophyMenuEntry);
            MenuEntries.Add(howToPlayEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
        #endregion

        #region Handle Input


        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            const string message = "Are you sure you want to quit this game?";

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // Passing ControllingPlayer means only the pausing player can confirm.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        void AwardmentsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            AwadmentsViewScreen awardmentsViewScreen = new AwadmentsViewScreen();
            
            ScreenManager.AddScreen(awardmentsViewScreen, ControllingPlayer);
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Options and How to play open for the player who selected the entry, not
            // ControllingPlayer.
            ScreenManager.AddScreen(new PauseOptionsMenuScreen(),
                                    e.PlayerIndex);
        }

        void HowToPlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            HowToPlayScreen howToPlayScreen = new HowToPlayScreen("How_To_Play_1","How_To_Play_2");
            
            ScreenManager.AddScreen(howToPlayScreen, e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            SoundPlayer.StopMusic();
            // ControllingPlayer.Value needs this menu to have been added with a controlling
            // player, as the gameplay screen does.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer.Value, 
                               new MenuBackgroundScreen(),
                               new MainMenuScreen());
        }
        #endregion
    }
}
