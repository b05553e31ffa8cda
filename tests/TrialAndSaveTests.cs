/*
 * Checks how trial mode and the two save devices shape the game. In the trial, modes are locked
 * and the buy offer is shown, and nothing is loaded or saved. In the full game, options, high
 * scores and stats are saved and read back. Sign-in decides which devices exist. Leaderboards live
 * on the shared device and options and stats on the player device, both reached through Global.
 * After Restart, the next game reads back what the last one wrote. Score6AndEnd plays a short game
 * that ends on a known score, chain and level.
 */
using System.IO;
using System.Linq;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;
using Zap.GamePlay;
using Zap.UI;

namespace Zap.Tests
{
    public class TrialAndSaveTests : GameTest
    {
        /// <summary>
        /// The message both locked modes show in the trial.
        /// </summary>
        const string Locked = "This mode is not available during the trial!";

        [Fact]
        public void SurvivalAndTimeAttackAreLockedInTheTrial()
        {
            StartToMainMenu();
            // Main menu entries 1 and 2 are the modes the trial locks; after cancelling each box,
            // the menu must regain focus within 30 frames.
            foreach (int entry in new[] { 1, 2 })
            {
                Choose(entry);
                Assert.Equal(Locked, Get<string>(TopScreen, "message"));
                Assert.Equal("\nA button = Buy Now\nB button = Back", ((MessageBoxScreen)TopScreen).UsageText);
                Send(Keys.Escape);
                FramesUntil(() => TopScreen is MainMenuScreen && TopScreen.IsActive, 30);
            }
        }

        [Fact]
        public void BuyNowTellsAProfileThatMayNotBuyThatItIsUnableTo()
        {
            StartToMainMenu();
            Choose(1);
            // Space accepts Buy Now, but no profile can buy, so trial mode stays on.
            Send(Keys.Space);
            Assert.StartsWith("The current signed in profile is unable to buy this game.", Get<string>(TopScreen, "message"));
            Assert.True(Guide.IsTrialMode);
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
                Assert.False(player.CanBuyGame());
        }

        [Fact]
        public void TheFullGameSavesHighScoresStatsAndOptionsAndTheNextGameReadsThemBack()
        {
            Guide.IsTrialMode = false;
            StartToMainMenu();
            // In the options, Enter takes the sound from 1 to 0, and Down then Enter raises the
            // music a tenth; leaving saves both.
            Choose(5);
            Send(Keys.Enter);
            Send(Keys.Down);
            Send(Keys.Enter);
            Send(Keys.Escape);
            FramesUntil(() => TopScreen is MainMenuScreen && TopScreen.IsActive, 60);

            GameMode mode = PlayOnAnEmptyBoard(Mode.One, false);
            Score6AndEnd(mode);
            // Space leaves the game-over screen; by then the leaderboard is on the shared device
            // and the stats are on the player's.
            Step(mode, 600);
            Send(Keys.Space);
            Assert.True(Global.SharedSaveDevice.FileExists(Global.containerName, Global.fileName_leaderboard_one_beginner));
            Assert.True(Global.PlayerSaveDevice.FileExists(Global.containerName, Global.fileName_stats_one_beginner));

            // The next game, again in the full game, reads back the muted sound, the 0.6 music,
            // the 6-point score, the chain of 3 and level 1.
            Restart();
            Guide.IsTrialMode = false;
            mode = Play(Mode.One, Difficulty.Beginner);
            Assert.Equal(0f, SoundEffect.MasterVolume);
            Assert.Equal(0.6f, MediaPlayer.Volume, 3);
            Assert.Equal("Player\n6", Get<string[]>(mode, "highScoresAndNames")[0]);
            Assert.Equal("HIGHSCORE\n6", Get<Textbox>(mode, "hiScoreTextBox").Text);
            Assert.Equal("BEST CHAIN\n3", Get<Textbox>(mode, "bestChainTextBox").Text);
            Assert.Equal("HIGHEST LEVEL\n1", Get<Textbox>(mode, "bestLevelTextBox").Text);
        }

        [Fact]
        public void TheTrialNeitherLoadsNorSavesHighScoresAndOptions()
        {
            // Fresh devices are prompted and updated once, then a leaderboard of ten 900 entries
            // and options of 0.3 and 0.4 are written before the trial game starts.
            SaveDevice shared = new SharedSaveDevice();
            SaveDevice player = new PlayerSaveDevice(PlayerIndex.One);
            foreach (SaveDevice device in new[] { shared, player })
            {
                device.PromptForDevice();
                device.Update(new GameTime());
            }
            shared.SaveAsync(Global.containerName, Global.fileName_leaderboard_one_beginner, stream =>
            {
                using (StreamWriter writer = new StreamWriter(stream))
                    for (int i = 0; i < 10; i++)
                        writer.Write("900\nSaved\n");
            });
            player.SaveAsync(Global.containerName, Global.fileName_options, stream =>
            {
                using (StreamWriter writer = new StreamWriter(stream))
                    writer.Write("0.3\n0.4\n");
            });

            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            // In the trial none of it is read: sound stays at 1, and the table starts with the
            // default PLAYER and 0.
            Assert.Equal(1f, SoundEffect.MasterVolume);
            Assert.Equal("PLAYER\n0", Get<string[]>(mode, "highScoresAndNames")[0]);
            Score6AndEnd(mode);
            Step(mode, 600);
            Send(Keys.Space);
            // Nor is anything written: no stats file appears, and the leaderboard still starts
            // with the saved 900.
            Assert.False(player.FileExists(Global.containerName, Global.fileName_stats_one_beginner));
            shared.Load(Global.containerName, Global.fileName_leaderboard_one_beginner, stream =>
                Assert.StartsWith("900\nSaved\n", new StreamReader(stream).ReadToEnd()));
        }

        [Fact]
        public void OnlyPlayerOneIsSignedInSoAnotherPlayerGetsOnlyTheSharedDevice()
        {
            // Only player one is signed in; the rest of the test relies on this.
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            for (PlayerIndex player = PlayerIndex.Two; player <= PlayerIndex.Four; player++)
                Assert.Null(Gamer.SignedInGamers[player]);

            // Logical player one is mapped to controller two, and the finally block maps it back
            // so that later tests see player one again.
            LogicalGamer.SetPlayerIndex(LogicalGamerIndex.One, PlayerIndex.Two);
            try
            {
                // Press Start is told that controller two pressed. Nobody is signed in there, so
                // no player device is made and only the shared one is ready.
                Set(TopScreen, "playerIndex", PlayerIndex.Two);
                StartToMainMenu();
                Assert.Null(Global.PlayerSaveDevice);
                Assert.True(Global.SharedSaveDevice.IsReady);
                Assert.Null(Screens.SignedInGamer);
            }
            finally
            {
                LogicalGamer.SetPlayerIndex(LogicalGamerIndex.One, PlayerIndex.One);
            }
        }

        [Fact]
        public void PlayerOneSigningOutOrInDuringPlayReturnsToPressStart()
        {
            Play(Mode.One, Difficulty.Beginner);
            // A forced re-prompt, as after a disconnect, selects the same devices again: play goes on.
            GameScreen play = TopScreen;
            // Prompting every device again picks the same ones, so the gameplay screen stays on
            // top and there are still exactly two devices.
            foreach (SaveDevice device in Game.Components.OfType<SaveDevice>())
                device.PromptForDevice();
            Frames(3);
            Assert.Same(play, TopScreen);
            Assert.Equal(2, Game.Components.OfType<SaveDevice>().Count());

            // Player one signing out drops the game back to the Press Start screens.
            SignedInGamer.SignOut(PlayerIndex.One);
            Assert.Equal(new[] { "BackgroundScreen", "PressStartScreen" }, Names());

            // Started with nobody signed in: the earlier start's devices are gone, and signing in
            // during play starts over too.
            Play(Mode.One, Difficulty.Beginner);
            // No signed-in gamer is kept, and the shared device is the only save device component
            // left.
            Assert.Null(Screens.SignedInGamer);
            Assert.Same(Global.SharedSaveDevice, Assert.Single(Game.Components.OfType<SaveDevice>()));
            SignedInGamer.SignIn(PlayerIndex.One);
            Assert.Equal(new[] { "BackgroundScreen", "PressStartScreen" }, Names());
        }

        /// <summary>
        /// Three reds cleared (6 points), then a full column drops into the player's cell.
        /// </summary>
        static void Score6AndEnd(GameMode mode)
        {
            GameBoard board = Board(mode);
            Column(board, 5, GemType.Red, GemType.Red, GemType.Red);
            Zap(mode);
            Zap(mode);
            Assert.Equal(6, Get<int>(mode, "score"));
            // Blues fill column 5 down to the player's row, where the player still stands after
            // docking.
            Column(board, 5, Enumerable.Repeat(GemType.Blue, Bottom).ToArray());
            UntilGameOver(mode);
        }
    }
}
