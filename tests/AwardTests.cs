/*
 * Tests the award system through the running game: the trophies screen, a chain of ten earning an
 * award, the banner component emptying its queue and writing the awards file, and when awards are
 * withheld. Private state is read by name through Get. That includes the component's static queue
 * and its static award list. Chain builds a board on which two zaps make a chain of a chosen
 * length. Trial mode and sign-in are set before play, because whether a chain earns an award
 * depends on them at the moment it is scored.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Awardment;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Zap.GamePlay;
using Zap.UI;

namespace Zap.Tests
{
    public class AwardTests : GameTest
    {
        /// <summary>
        /// Index of the award that a chain of ten gems earns; the reload test checks that it is the
        /// only award that comes back.
        /// </summary>
        const int ChainOf10 = 10;

        static Awardment.Awardment[] List
        {
            get { return AwardmentComponent.AwardmentList; }
        }

        /// <summary>
        /// The queue is fetched by member name from AwardmentComponent's type, so renaming that
        /// member breaks these tests only when they run.
        /// </summary>
        static IList Queue
        {
            get { return Get<IList>(typeof(AwardmentComponent), "awardmentToAwardList"); }
        }

        [Fact]
        public void TrophiesListAllFifteenAwardsEarnedOnesYellowTheOthersRed()
        {
            StartToMainMenu();
            // Only award 9 is marked as earned, so only the tenth title should be drawn yellow.
            List[9].Awarded = true;
            Choose(4);

            // The screen keeps two text boxes per award, title then description, so 15 awards give
            // 30 boxes and award i sits at 2*i and 2*i+1.
            List<Textbox> boxes = Get<List<Textbox>>(TopScreen, "awardedList");
            Assert.Equal(30, boxes.Count);
            for (int i = 0; i < 15; i++)
            {
                Assert.Equal(List[i].Title, boxes[2 * i].Text);
                Assert.Equal(i == 9 ? Color.Yellow : Color.Red, boxes[2 * i].TextColour);
                Assert.Equal(" - " + List[i].Text, boxes[2 * i + 1].Text);
            }
            Send(Keys.Escape);
            // Waits up to 30 frames for the trophies screen to close back to the main menu.
            FramesUntil(() => TopScreen is MainMenuScreen, 30);
        }

        [Fact]
        public void AnAwardEarnedInPlayShowsItsBannerIsSavedWhenShownAndLoadedBackAfterPressStart()
        {
            // Awards are withheld in the trial, so the full game is switched on before play.
            Guide.IsTrialMode = false;
            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            Chain(mode, 10);
            // The chain queues exactly one award and flags the awards for saving, but no file has
            // been written yet.
            Assert.Same(List[ChainOf10], Assert.Single(Queue));
            Assert.True(Awards.NeedsSaving);

            AwardmentComponent banner = Game.Components.OfType<AwardmentComponent>().Single();
            // A 10 ms update is not enough for the banner to play its sound or save; the awards
            // file still does not exist.
            banner.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(10)));
            Assert.False(Get<bool>(banner, "playSound"));
            Assert.False(Global.PlayerSaveDevice.FileExists(Global.containerName, Global.fileName_awards));
            // Four 900 ms updates, 3.6 seconds in all, take the banner through its showing: the
            // award leaves the queue, the file is written and NeedsSaving is cleared.
            for (int i = 0; i < 4; i++)
                banner.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(900)));
            Assert.Empty(Queue);
            Assert.False(Awards.NeedsSaving);
            Assert.True(Global.PlayerSaveDevice.FileExists(Global.containerName, Global.fileName_awards));

            // Signing out clears every Awarded flag; signing back in and passing Press Start loads
            // the file again, and only award 10 returns.
            SignedInGamer.SignOut(PlayerIndex.One);
            Assert.DoesNotContain(List, award => award.Awarded);
            SignedInGamer.SignIn(PlayerIndex.One);
            StartToMainMenu();
            Assert.Equal(new[] { ChainOf10 }, Enumerable.Range(0, 15).Where(id => List[id].Awarded));
        }

        [Fact]
        public void NoAwardInTheTrialOrWithNobodySignedInAndAnAwardIsQueuedOnce()
        {
            // Still in the trial here, so the chain earns nothing.
            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            Chain(mode, 10);
            Assert.False(List[ChainOf10].Awarded);

            Guide.IsTrialMode = false;
            SignedInGamer.SignOut(PlayerIndex.One);
            Chain(mode, 10);
            Assert.False(List[ChainOf10].Awarded);

            SignedInGamer.SignIn(PlayerIndex.One);
            Chain(mode, 10);
            Assert.True(List[ChainOf10].Awarded);
            Chain(mode, 10);
            // An award already earned is not queued again, whether by a further chain or by a
            // direct AwardAwardment call.
            AwardmentComponent.AwardAwardment(ChainOf10);
            Assert.Single(Queue);
        }

        /// <summary>
        /// A held red docked on a column of reds: a chain of that many gems.
        /// </summary>
        static void Chain(GameMode mode, int gems)
        {
            // Resetting first leaves only the built column, so the chain length is exactly gems.
            Board(mode).Reset();
            Column(Board(mode), 5, Enumerable.Repeat(GemType.Red, gems).ToArray());
            Zap(mode);
            Zap(mode);
        }
    }
}
