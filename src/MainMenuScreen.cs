/*
 * Runs the title menu: eight entries, each of which pushes another screen for the player who
 * selected it. In the full game, LoadContent first saves awards if they are pending and otherwise
 * loads them. It then reads the saved volume options when player one is signed in and a save
 * device exists, and starts the menu music. In trial mode, Survival and Time Attack show a buy
 * prompt instead. Cancelling in trial offers the purchase before reaching the exit confirmation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using EasyStorage;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Zap
{
    class MainMenuScreen : MenuScreen
    {
        #region Initialization

        public MainMenuScreen()
            : base("")
        {
            StartingPosY = 240;
            // Create our menu entries.
            MenuEntry modeAMenuEntry = new MenuEntry("Arcade");
            MenuEntry modeBMenuEntry = new MenuEntry("Survival");
            MenuEntry modeCMenuEntry = new MenuEntry("Time Attack");
            MenuEntry howToPlayMenuEntry = new MenuEntry("How to play");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry awardmentMenuEntry = new MenuEntry("Trophies");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            modeAMenuEntry.Selected += ModeAMenuEntrySelected;
            modeBMenuEntry.Selected += ModeBMenuEntrySelected;
            modeCMenuEntry.Selected += ModeCMenuEntrySelected;
            awardmentMenuEntry.Selected += AwardmentMenuEntrySelected;
            howToPlayMenuEntry.Selected += HowToPlayMenuEntrySelected;
            creditsMenuEntry.Selected +=CreditsMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // Exit shares the cancel handler, so both paths ask before quitting.
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(modeAMenuEntry);
            MenuEntries.Add(modeBMenuEntry);
            MenuEntries.Add(modeCMenuEntry);
            MenuEntries.Add(howToPlayMenuEntry);
            MenuEntries.Add(awardmentMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        public override void LoadContent()
        {
            // All award and option storage is skipped in trial mode.
            if (!Guide.IsTrialMode)
            {
                // Pending award changes are written instead of reloaded, so a reload cannot
                // overwrite them.
                if (Awardment.Awards.NeedsSaving)
                {
                    Awardment.Awards.SaveAwardments(null, null);
                }
                else
                {
                    Awardment.Awards.LoadAwardments();
                }

                // Options are only loaded when the gamer mapped to logical player one is signed in
                // and a save device has been set.
                SignedInGamer gamer = Gamer.SignedInGamers[LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One)];

                if (gamer != null && Global.PlayerSaveDevice != null)
                {
                    Load();
                }
            }

            SoundPlayer.PlayMenuMusic();
            
            base.LoadContent();
        }

        #endregion

        #region Handle Input

        private void Load()
        {
            // The options file holds two lines, SFX volume then music volume, in the order
            // PauseOptionsMenuScreen.SaveOptions writes them. float.Parse throws if a line is
            // missing or not a number.
            if (Global.PlayerSaveDevice.IsReady)
            {
                if(Global.PlayerSaveDevice.FileExists(Global.containerName, Global.fileName_options))
                {
                    Global.PlayerSaveDevice.Load(Global.containerName, Global.fileName_options, delegate(Stream stream)
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            SoundEffect.MasterVolume = float.Parse(reader.ReadLine());
                            MediaPlayer.Volume = float.Parse(reader.ReadLine());
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void ModeAMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Arcade is the one mode open in trial; it goes straight to difficulty selection.
            ScreenManager.AddScreen(new SelectDifficulty(GamePlay.Mode.One), e.PlayerIndex);
        }

        void ModeBMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Outside trial, the handler pushes the difficulty screen and returns. In trial, it
            // shows a buy prompt whose accept leads to ConfirmBuyGameMessageBoxAccepted.
            if (!Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new SelectDifficulty(GamePlay.Mode.Two), e.PlayerIndex);
                return;
            }
            MessageBoxScreen messageScreen = new MessageBoxScreen("This mode is not available during the trial!");
            messageScreen.UsageText = "\nA button = Buy Now\nB button = Back";
            messageScreen.Accepted += ConfirmBuyGameMessageBoxAccepted;
            ScreenManager.AddScreen(messageScreen, e.PlayerIndex);
        }

        void ModeCMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!Guide.IsTrialMode)
            {
                ScreenManager.AddScreen(new SelectDifficulty(GamePlay.Mode.Three), e.PlayerIndex);
                return;
            }
            MessageBoxScreen messageScreen = new MessageBoxScreen("This mode is not available during the trial!");
            messageScreen.UsageText = "\nA button = Buy Now\nB button = Back";
            messageScreen.Accepted += ConfirmBuyGameMessageBoxAccepted;
            ScreenManager.AddScreen(messageScreen, e.PlayerIndex);
        }

        void HowToPlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            HowToPlayScreen howtoplayScreen;
            // The two strings name the pages the how-to-play screen is built from.
            howtoplayScreen = new HowToPlayScreen("How_To_Play_1", "How_To_Play_2");
            ScreenManager.AddScreen(howtoplayScreen, e.PlayerIndex);
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        void AwardmentMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            AwadmentsViewScreen screen = new AwadmentsViewScreen();
            ScreenManager.AddScreen(screen, e.PlayerIndex);
        }

        void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            CreditsScreen screen = new CreditsScreen();
            ScreenManager.AddScreen(screen, e.PlayerIndex);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // In the full game, exiting needs one confirmation.
            if (!Guide.IsTrialMode)
            {
                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit this game?");
                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
            }
            else
            {
                MessageBoxScreen messagebox = new MessageBoxScreen("Buy now to unlock: \n" + " - Survival Mode \n" + " - Time Attack \n" + " - Unlockable Trophies \n" + " - Highscore Saving");
                messagebox.UsageText = "\nA button = Buy Now\n" + "B button = Exit";
                messagebox.Accepted += ConfirmBuyGameMessageBoxAccepted;
                // In trial, declining the purchase (Cancelled) does not quit directly; it opens
                // the same exit confirmation as the full game.
                messagebox.Cancelled += ConfirmTrialExitMessageBoxAccepted;

                ScreenManager.AddScreen(messagebox, playerIndex);
            }

        }

        /// <summary>
        /// Event handler for when the user declines to buy on the trial
        /// exit message box.
        /// </summary>
        void ConfirmTrialExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit this game?");
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmExitMessageBox, e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the user chooses to buy the game.
        /// </summary>
        void ConfirmBuyGameMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The marketplace opens only when this profile can buy; otherwise a message asks the
            // player to sign in with another profile.
            if (e.PlayerIndex.CanBuyGame())
            {
                Guide.ShowMarketplace(e.PlayerIndex);
                return;
            }
            MessageBoxScreen messageScreen = new MessageBoxScreen("The current signed in profile is unable to buy this game.\nPlease sign in with a diffrent Xbox Live enabled profile.", false);
            ScreenManager.AddScreen(messageScreen, e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Only reached by accepting an exit confirmation.
            ScreenManager.Game.Exit();
        }

        #endregion
    }
}
