/*
 * Drives the menu screens with simulated keys and checks their state through private fields read
 * by name. Covered are main menu wrapping and selection fade, How To Play paging, options volume
 * steps and saving, the credits popup, a full screen hiding the menu, the trial exit box and the
 * pause menu. Most tests reach the main menu with StartToMainMenu and then pick entries with
 * Choose by index; the constants name those indices. Screens leave through timed transitions, so
 * the waits use FramesUntil with a frame limit rather than checking at once.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;
using Zap.GamePlay;

namespace Zap.Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Indices into the main menu's eight entries; Exit is the last, which is why Up from entry
        /// 0 wraps to it.
        /// </summary>
        const int HowToPlay = 3, Trophies = 4, Options = 5, Credits = 6, Exit = 7;

        [Fact]
        public void MainMenuSelectionWrapsBothWaysAndPulsesTheSelectedEntry()
        {
            StartToMainMenu();
            GameScreen menu = TopScreen;

            // Up from the first entry wraps to the last, and Down from the last wraps back to 0.
            Send(Keys.Up);
            Assert.Equal(Exit, Get<int>(menu, "selectedEntry"));
            Send(Keys.Down);
            Assert.Equal(0, Get<int>(menu, "selectedEntry"));

            // After 20 frames, the selected entry's fade has reached its full 1 and the other
            // entries sit at 0.
            Frames(20);
            IList entries = Get<IList>(menu, "menuEntries");
            Assert.Equal(1f, Get<float>(entries[0], "selectionFade"));
            Assert.Equal(0f, Get<float>(entries[1], "selectionFade"));
        }

        [Fact]
        public void HowToPlayPagesGoOneToNineAndCancelStartsTheNextOpeningAtPageOne()
        {
            StartToMainMenu();
            Choose(HowToPlay);
            // Each select press moves on one page, through the textures How_To_Play_1 to
            // How_To_Play_9.
            for (int page = 1; page <= 9; page++)
            {
                Assert.Equal("How_To_Play_" + page, Get<string>(TopScreen, "textureName"));
                Send(Keys.Space);
            }
            // The last page has no next one: select leaves it up.
            Assert.Equal("How_To_Play_9", Get<string>(TopScreen, "textureName"));

            Send(Keys.Escape);
            FramesUntil(() => TopScreen is MainMenuScreen);
            // Reopening starts at page 1 again, so the page reached is not kept between openings.
            Choose(HowToPlay);
            Assert.Equal("How_To_Play_1", Get<string>(TopScreen, "textureName"));
            Send(Keys.Space);
            Assert.Equal("How_To_Play_2", Get<string>(TopScreen, "textureName"));
            Send(Keys.Escape);
        }

        [Fact]
        public void OptionsStepTheVolumesByATenthWrapToZeroAndSaveThemOnLeaving()
        {
            StartToMainMenu();
            Choose(Options);
            // The sound starts at full volume, and one more tenth would pass 1, so it wraps to 0;
            // the next step gives 0.1.
            Send(Keys.Enter);
            Assert.Equal(0f, SoundEffect.MasterVolume);
            Send(Keys.Enter);
            // Compared to three decimal places, because tenths do not add up exactly in float.
            Assert.Equal(0.1f, SoundEffect.MasterVolume, 3);
            // The music entry starts at 0.5: five steps reach exactly 1, and a sixth wraps to 0.
            Send(Keys.Down);
            for (int i = 0; i < 5; i++)
                Send(Keys.Enter);
            Assert.Equal(1f, MediaPlayer.Volume);
            Send(Keys.Enter);
            Assert.Equal(0f, MediaPlayer.Volume);

            // Leaving the options writes both volumes to the player's options file, sound first
            // and then music, one per line.
            Send(Keys.Escape);
            string[] saved = ReadPlayerFile(Global.fileName_options);
            Assert.Equal(new[] { 0.1f, 0f }, saved.Select(float.Parse).ToArray());
            FramesUntil(() => TopScreen is MainMenuScreen);
        }

        [Fact]
        public void CreditsPopUpOverTheMenuAndCancelRemovesThemAfterTheirTransition()
        {
            StartToMainMenu();
            GameScreen menu = TopScreen;
            Choose(Credits);
            GameScreen credits = TopScreen;
            Assert.IsType<CreditsScreen>(credits);
            Frames(20);
            // A popup leaves the menu beneath it drawn, but without focus.
            Assert.Equal(ScreenState.Active, menu.ScreenState);
            Assert.False(menu.IsActive);

            Send(Keys.Escape);
            // Cancel only marks the credits as exiting; they stay in the screen list until their
            // transition ends, and only then does the menu get focus back.
            Assert.True(credits.IsExiting);
            Assert.Contains(credits, Screens.GetScreens());
            FramesUntil(() => !Screens.GetScreens().Contains(credits), 30);
            Assert.True(menu.IsActive);
        }

        [Fact]
        public void ANonPopupScreenHidesTheMenuBeneathIt()
        {
            StartToMainMenu();
            GameScreen menu = TopScreen;
            Choose(0);
            Assert.IsType<SelectDifficulty>(TopScreen);
            // The menu turns Hidden only after the new screen's transition, so up to 60 frames are
            // allowed; cancelling makes it Active again.
            FramesUntil(() => menu.ScreenState == ScreenState.Hidden, 60);

            Send(Keys.Escape);
            FramesUntil(() => menu.ScreenState == ScreenState.Active, 60);
        }

        [Fact]
        public void ExitInTheTrialOffersTheGameThenAsksAndExits()
        {
            bool exited = false;
            // The Exiting handler only sets a flag, so the test can check when the exit happens.
            Game.Exiting += (sender, e) => exited = true;
            StartToMainMenu();
            Choose(Exit);
            // In the trial, Exit first offers the game. Escape cancels that box and moves on to
            // the exit confirmation, and accepting the confirmation exits.
            Assert.StartsWith("Buy now to unlock", Get<string>(TopScreen, "message"));
            Assert.Equal("\nA button = Buy Now\nB button = Exit", ((MessageBoxScreen)TopScreen).UsageText);

            Send(Keys.Escape);
            Assert.Equal("Are you sure you want to exit this game?", Get<string>(TopScreen, "message"));
            Assert.False(exited);
            Send(Keys.Space);
            Assert.True(exited);
        }

        [Fact]
        public void PauseMenuResumesAndQuitsThroughAConfirmBoxToTheMainMenu()
        {
            // Escape during play opens the pause menu, and two frames later the mode reports
            // itself paused.
            GameMode mode = Play(Mode.One, Difficulty.Beginner);
            Send(Keys.Escape);
            Assert.IsType<PauseMenuScreen>(TopScreen);
            Frames(2);
            Assert.True(mode.Paused);

            // Enter on the first entry resumes; play is back once the gameplay screen is on top
            // and active.
            Send(Keys.Enter);
            FramesUntil(() => TopScreen is GameplayScreen && TopScreen.IsActive, 60);

            Send(Keys.Escape);
            // Pause entry 3 opens the options. One Enter takes the sound from 1 to 0, and leaving
            // saves it, so the file's first line reads 0.
            Choose(3);
            Assert.IsType<PauseOptionsMenuScreen>(TopScreen);
            Send(Keys.Enter);
            Send(Keys.Escape);
            Assert.Equal("0", ReadPlayerFile(Global.fileName_options)[0]);

            FramesUntil(() => TopScreen is PauseMenuScreen && TopScreen.IsActive, 60);
            // Down then Enter picks quit. Confirming passes through a LoadingScreen that ends at
            // the main menu with no GameplayScreen left.
            Send(Keys.Down);
            Send(Keys.Enter);
            Assert.Equal("Are you sure you want to quit this game?", Get<string>(TopScreen, "message"));
            Send(Keys.Space);
            Assert.Contains("LoadingScreen", Names());
            FramesUntil(() => TopScreen is MainMenuScreen);
            Assert.DoesNotContain("GameplayScreen", Names());
        }

        /// <summary>
        /// Asserts that the file exists on the player's device, then reads it through Load's
        /// callback and splits it on newlines, dropping empty lines such as the one after a
        /// trailing newline; lines stays null if the callback never runs.
        /// </summary>
        static string[] ReadPlayerFile(string fileName)
        {
            string[] lines = null;
            Assert.True(Global.PlayerSaveDevice.FileExists(Global.containerName, fileName));
            Global.PlayerSaveDevice.Load(Global.containerName, fileName, stream =>
                lines = new StreamReader(stream).ReadToEnd().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
            return lines;
        }
    }
}
