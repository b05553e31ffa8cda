/*
 * Runs the real start-up path: the Press Start screen, a held space key that leads through
 * choosing the save devices, the loading screen, and the main menu with its music. The script
 * yields once per wait, and each loop caps how many waits a phase may take, so a stalled phase
 * ends the script instead of hanging.
 */
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Zap.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void PressStartThenSpaceGoesThroughTheSaveDevicesAndLoadingToTheMainMenu()
        {
            // A fresh game shows only the background and Press Start.
            Assert.Equal(new[] { "BackgroundScreen", "PressStartScreen" }, Names());
            Assert.True(RunScript(HoldSpaceUntilTheMainMenu()));

            // Player one is signed in, so a player device was chosen before the shared one.
            Assert.True(Global.PlayerSaveDevice.IsReady);
            Assert.True(Global.SharedSaveDevice.IsReady);
            Assert.Equal(new[] { "MenuBackgroundScreen", "MainMenuScreen" }, Names());
            // The main menu has eight entries, and the menu music is the current song.
            Assert.Equal(8, Get<IList>(TopScreen, "menuEntries").Count);
            Assert.Same(SoundPlayer.menuMusic, Get<Song>(typeof(SoundPlayer), "currentMusic"));
        }

        IEnumerable HoldSpaceUntilTheMainMenu()
        {
            // Lets Press Start settle for 40 yields before space goes down.
            for (int i = 0; i < 40; i++)
                yield return null;
            bool loading = false;
            // Space is held for up to 60 yields until a LoadingScreen appears, and is released
            // when the using block ends.
            using (HoldKey("space"))
            {
                for (int i = 0; i < 60 && !loading; i++)
                {
                    loading = Names().Contains("LoadingScreen");
                    yield return null;
                }
            }
            Assert.True(loading);
            // Then up to 300 more yields for the main menu to come on top.
            for (int i = 0; i < 300 && !(TopScreen is MainMenuScreen); i++)
                yield return null;
        }
    }
}
