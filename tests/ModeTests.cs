/*
 * Plays the three game modes through the gameplay screen and checks their rules: arcade countdown
 * and row drops, chain scoring, level targets with level and overkill bonuses, movement and
 * zapping, bomb and time gems, the high-score table, survival's faster drops and time attack's
 * clock. Helpers build boards column by column, move the player, zap to take or dock gems, and
 * step the clock in milliseconds. Fields such as score, level and timeLeft are read by name. A
 * chain of n gems scores n(n-1), so 3 gems give 6 and 15 give 210. Level bonuses reach the score
 * only some steps after the clearing zap.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Zap.GamePlay;
using Zap.UI;

namespace Zap.Tests
{
    public class ModeTests : GameTest
    {
        [Fact]
        public void ArcadeCountsDownDropsRowsAndEndsWithTheScoreInTheTableAndBackToTheMenu()
        {
            GameMode mode = Play(Mode.One, Difficulty.Beginner);
            Assert.Equal(typeof(GameMode), mode.GetType());
            // The start countdown is still running, somewhere between 1 and 4000 ms.
            Assert.InRange(Get<float>(mode, "startCountDown"), 1f, 4000f);
            PastCountdown(mode);

            GameBoard board = Board(mode);
            // The board begins with 11 gems, one for each of the 11 columns the player can stand
            // in; six 900 ms steps, 5.4 seconds, add another 11.
            Assert.Equal(11, Gems(board));
            for (int i = 0; i < 6; i++)
                Step(mode, 900);
            Assert.Equal(22, Gems(board));

            // Take a red, dock it on the reds above: three gems, 3*2 points.
            board.Reset();
            Column(board, 4, GemType.Red, GemType.Red, GemType.Red);
            // The player starts in column 5, so one Left reaches the reds in column 4.
            Press(mode, Keys.Left);
            Assert.Equal(4, Get<int>(mode, "playerX"));
            // The first zap takes the lowest red into the hand; the second docks it back, making a
            // chain of three.
            Zap(mode);
            Assert.Equal(GemType.Red, Get<Gem>(mode, "playerGem").GemType);
            Zap(mode);
            Assert.Equal(6, Get<int>(mode, "score"));

            // A gem dropping into the player's cell ends the game.
            Column(board, 4, Enumerable.Repeat(GemType.Blue, Bottom).ToArray());
            UntilGameOver(mode);
            // The 6 points take first place in the table under the name Player.
            Assert.Equal(6, Get<int[]>(mode, "highScores")[0]);
            Assert.Equal("Player", Get<string[]>(mode, "highScoresNames")[0]);

            // After a 600 ms step, the game-over screen takes Space back to the main menu.
            Step(mode, 600);
            Send(Keys.Space);
            FramesUntil(() => TopScreen is MainMenuScreen);
        }

        [Fact]
        public void ChainsScoreNTimesNLessOneAndTheTargetGivesALevelUpWithBonusAndOverkill()
        {
            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            GameBoard board = Board(mode);
            Column(board, 5, GemType.Red, GemType.Red, GemType.Red);
            // The blues stand in column 8, three moves to the right of column 5.
            Column(board, 8, Enumerable.Repeat(GemType.Blue, 15).ToArray());

            Zap(mode);
            Zap(mode);
            Assert.Equal(6, Get<int>(mode, "score"));
            // The box shows what is still needed for the level: 200 less the 6 scored is 194.
            Assert.Equal("NEXT\n194", Get<Textbox>(mode, "nextLevelTextBox").Text);

            for (int i = 0; i < 3; i++)
                Press(mode, Keys.Right);
            Zap(mode);
            Zap(mode);
            // 15 gems: 210 points, 16 past the target of 200, worth 160 overkill.
            Assert.Equal(216, Get<int>(mode, "score"));
            Assert.Equal("Level up\nLevel Bonus: 100\nOverkill Bonus: 160", Get<Textbox>(mode, "bonusTextBox").Text);
            Assert.Equal(0, Gems(board));

            // The bonuses land in the score over the next steps. By then the level is 2, the next
            // target is 400, and two rows, 22 gems, have dropped onto the emptied board.
            for (int i = 0; i < 4; i++)
                Step(mode, 900);
            Assert.Equal(216 + 100 + 160, Get<int>(mode, "score"));
            Assert.Equal(2, Get<int>(mode, "level"));
            Assert.Equal("NEXT\n400", Get<Textbox>(mode, "nextLevelTextBox").Text);
            Assert.Equal(22, Gems(board));
        }

        [Fact]
        public void MovingWrapsAroundTheBoardAndAGemInTheBottomRowBlocksIt()
        {
            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            GameBoard board = Board(mode);
            for (int i = 0; i < 6; i++)
                Press(mode, Keys.Left);
            // Six Lefts from column 5 pass 0 and wrap to 10, and one Right from 10 wraps back to
            // 0.
            Assert.Equal(10, Get<int>(mode, "playerX"));
            Press(mode, Keys.Right);
            Assert.Equal(0, Get<int>(mode, "playerX"));

            // A gem in the bottom row of column 1 stands where the player would move, so Right
            // from 0 is refused.
            board.AddGem(GemType.Green, 1, Bottom);
            Press(mode, Keys.Right);
            Assert.Equal(0, Get<int>(mode, "playerX"));
        }

        [Fact]
        public void ZapTakesTheLowestGemAndSwapsAHeldGemOfAnotherColour()
        {
            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            GameBoard board = Board(mode);
            Column(board, 5, GemType.Green, GemType.Blue);

            // Zap takes the lowest gem of the column, the blue in row 1, and leaves that cell
            // empty.
            Zap(mode);
            Assert.Equal(GemType.Blue, Get<Gem>(mode, "playerGem").GemType);
            Assert.Null(board.BoardArray[5, 1]);

            // Holding blue while facing the green, the next zap swaps them: blue goes into row 0,
            // the hand holds green, and no chain scores.
            Zap(mode);
            Assert.Equal(GemType.Green, Get<Gem>(mode, "playerGem").GemType);
            Assert.Equal(GemType.Blue, board.BoardArray[5, 0].GemType);
            Assert.Equal(0, Get<int>(mode, "score"));

            // A keeps a spare: the held gem and the spare change places.
            Press(mode, Keys.A);
            Assert.Null(Get<Gem>(mode, "playerGem"));
            Assert.Equal(GemType.Green, Get<Gem>(mode, "playerSpareGem").GemType);
        }

        [Fact]
        public void ABombClearsEveryGemOfTheTargetColourAndATimeGemStopsTheDropsForTenSeconds()
        {
            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            GameBoard board = Board(mode);
            // The bomb is lowest, so it is taken first and then docked on the blue. That clears
            // every blue, three of them, for 3*2 points and leaves the two greens.
            Column(board, 5, GemType.Green, GemType.Blue, GemType.Bomb);
            Column(board, 0, GemType.Blue);
            Column(board, 9, GemType.Blue);
            Column(board, 8, GemType.Green);

            Zap(mode);
            Zap(mode);
            Assert.Equal(6, Get<int>(mode, "score"));
            Assert.Equal(2, Gems(board));

            board.Reset();
            // The time gem is lowest. Taking it and zapping again spends it: the freeze starts,
            // the hand is empty, and only the red remains.
            Column(board, 5, GemType.Red, GemType.Time);
            Zap(mode);
            Zap(mode);
            Assert.True(Get<bool>(mode, "freeze"));
            Assert.Null(Get<Gem>(mode, "playerGem"));
            // Eight steps, 7.2 seconds, drop nothing while frozen. By 10.8 seconds the freeze is
            // off, and the next step drops a row of 11 beside the lone red, making 12.
            for (int i = 0; i < 8; i++)
                Step(mode, 900);
            Assert.Equal(1, Gems(board));
            Assert.True(Get<float>(mode, "tickTimerInterval") < 1000f);

            for (int i = 0; i < 4; i++)
                Step(mode, 900);
            Assert.False(Get<bool>(mode, "freeze"));
            Step(mode, 900);
            Assert.Equal(12, Gems(board));
        }

        [Fact]
        public void AtGameOverTheScoreTakesItsPlaceAboveAnEqualScoreAndTheRestMoveDown()
        {
            GameMode mode = PlayOnAnEmptyBoard(Mode.One);
            int[] scores = Get<int[]>(mode, "highScores");
            string[] names = Get<string[]>(mode, "highScoresNames");
            // The arrays come back from the mode by reference, so filling them here fills the
            // mode's own table.
            new[] { 500, 400, 300, 200, 100 }.CopyTo(scores, 0);
            new[] { "A", "B", "C", "D", "E" }.CopyTo(names, 0);
            Set(mode, "score", 300);

            Column(Board(mode), 5, Enumerable.Repeat(GemType.Red, Bottom).ToArray());
            UntilGameOver(mode);

            // The new 300 goes in above the old 300 at index 2, and the lower entries shift down
            // one place; the seventh slot still holds 0.
            Assert.Equal(new[] { 500, 400, 300, 300, 200, 100, 0 }, scores.Take(7));
            Assert.Equal(new[] { "A", "B", "Player", "C", "D", "E" }, names.Take(6));
            Assert.Equal("Player\n300", Get<string[]>(mode, "highScoresAndNames")[2]);
        }

        [Fact]
        public void SurvivalKeepsTheBoardAtLevelUpAndDropsFaster()
        {
            Guide.IsTrialMode = false;
            GameMode mode = PlayOnAnEmptyBoard(Mode.Two);
            Assert.IsType<SurvivalMode>(mode);
            GameBoard board = Board(mode);
            // Fifteen reds chain for 210, past the first target of 200. The lone green in column 0
            // shows whether the board is kept.
            Column(board, 5, Enumerable.Repeat(GemType.Red, 15).ToArray());
            Column(board, 0, GemType.Green);
            float dropTime = Get<float>(mode, "dropTime");

            Zap(mode);
            Zap(mode);
            // A single step is enough: the level is up and the score holds 210, a 100 level bonus
            // and 100 overkill for the 10 points past 200.
            Step(mode);
            Assert.Equal(2, Get<int>(mode, "level"));
            Assert.Equal(210 + 100 + 100, Get<int>(mode, "score"));
            Assert.Equal(GemType.Green, board.BoardArray[0, 0].GemType);
            Assert.True(Get<float>(mode, "dropTime") < dropTime);
        }

        [Fact]
        public void TimeAttackCountsDownItsClock()
        {
            Guide.IsTrialMode = false;
            GameMode mode = Play(Mode.Three, Difficulty.Beginner);
            Assert.IsType<TimeMode>(mode);
            PastCountdown(mode);
            float timeLeft = Get<float>(mode, "timeLeft");
            // Once the countdown is over the clock holds about a minute, and each step takes its
            // full length off it.
            Assert.InRange(timeLeft, 59000f, 60000f);
            Step(mode, 900);
            Assert.Equal(timeLeft - 900, Get<float>(mode, "timeLeft"));
            Assert.StartsWith("Time\n59", Get<Textbox>(mode, "timeTextBox").Text);
        }

        [Fact]
        public void TimeAttackAddsTimeForBigClearsGivesATimeBonusAndEndsWhenTimeIsUp()
        {
            Guide.IsTrialMode = false;
            GameMode mode = PlayOnAnEmptyBoard(Mode.Three);
            GameBoard board = Board(mode);
            // A chain of five reds scores 5*4 = 20.
            Column(board, 5, Enumerable.Repeat(GemType.Red, 5).ToArray());

            float before = Get<float>(mode, "timeLeft");
            Zap(mode);
            Zap(mode);
            // 5 gems: 2.5 seconds more, less the time the two zaps took.
            Assert.InRange(Get<float>(mode, "timeLeft") - before, 1500f, 2500f);

            // The level ends with 40 whole seconds left: 10 bonus points a second.
            while (Get<float>(mode, "timeLeft") > 40900f)
                Step(mode, 100);
            // Stepping in 100 ms until the clock is just under 40.9 seconds leaves room for the
            // two zaps and still keeps 40 whole seconds.
            board.Reset();
            Column(board, 5, Enumerable.Repeat(GemType.Blue, 15).ToArray());
            Zap(mode);
            Zap(mode);
            Assert.EndsWith("Time Bonus: 400", Get<Textbox>(mode, "bonusTextBox").Text);
            // As in arcade, the level, overkill and time bonuses are added over the steps after
            // the clear.
            for (int i = 0; i < 4; i++)
                Step(mode, 900);
            // 20 + 210 points, 30 past the target: 300 overkill.
            Assert.Equal(230 + 100 + 300 + 400, Get<int>(mode, "score"));

            while (Get<float>(mode, "timeLeft") > 10000f)
                Step(mode, 900);
            // Emptying the board keeps drops from ending the game first, so the clock running out
            // ends it, after panic has begun below ten seconds.
            board.Reset();
            Step(mode, 900);
            Assert.True(Get<bool>(mode, "panic"));
            UntilGameOver(mode);
            Assert.Equal("Time Up\nPress A to exit", Get<Textbox>(mode, "gameOverTextBox").Text);
        }
    }
}
