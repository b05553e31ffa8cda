/*
 * Runs a timed game mode in which a millisecond countdown ends the game at zero. ModeSetUp picks
 * the leaderboard and stats files and the time limits by difficulty, then resets the clock. Update
 * drains the clock while play is active. Under ten seconds it switches to a panic state with a
 * beep that speeds up. Clearing gems scores totalSelected × (totalSelected − 1), and clearing five
 * or more also adds time. Reaching the level's score target calls LevelFinished, which fixes the
 * time bonus and refills the clock. LevelUp later adds the bonuses, advances the level and cuts
 * the refilled clock by a level-scaled amount, never below maxTime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Zap.GamePlay
{
    class TimeMode : GameMode
    {
        /// <summary>
        /// Set in LevelFinished from the whole seconds left times 10, and added to the score in
        /// LevelUp.
        /// </summary>
        protected int timeBonus;
        protected bool panic;
        /// <summary>
        /// All times in this class are milliseconds. The 30000 and 15000 defaults only stay if
        /// ModeSetUp's switch matches no difficulty.
        /// </summary>
        protected float timeLeft = 30000;
        protected float panicTimer;
        protected float startingTime = 30000;
        /// <summary>
        /// This is the lowest value LevelUp's per-level time reduction may leave on the clock.
        /// </summary>
        protected float maxTime = 15000;
        /// <summary>
        /// Milliseconds between panic sounds.
        /// </summary>
        protected float panicInterval = 1000;

        public TimeMode(GraphicsDevice device, Difficulty difficulty, GameScreen screen)
            : base(device, difficulty, screen)
        {
            showTime = true;
            timeLeft = startingTime;
        }

        protected override void ModeSetUp()
        {
            // All three difficulties use the same 60000 ms start and 17000 ms floor; only the file
            // names differ.
            switch (difficulty)
            {
                case Difficulty.Beginner:
                    publicFileName = Global.fileName_leaderboard_three_beginner;
                    savePrivateFileName = Global.fileName_stats_three_beginner;
                    maxTime = 17000;
                    startingTime = 60000;
                    break;
                case Difficulty.Intermediate:
                    publicFileName = Global.fileName_leaderboard_three_intermediate;
                    savePrivateFileName = Global.fileName_stats_three_intermediate;
                    maxTime = 17000;
                    startingTime = 60000;
                    break;
                case Difficulty.Expert:
                    publicFileName = Global.fileName_leaderboard_three_expert;
                    savePrivateFileName = Global.fileName_stats_three_expert;
                    maxTime = 17000;
                    startingTime = 60000;
                    break;
            }

            // "NONE" marks that there are no files to load for this mode.
            if (publicFileName != "NONE")
                LoadFiles();

            // Repeated after the switch so the clock uses the difficulty's starting time rather
            // than the constructor's default.
            timeLeft = startingTime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The clock only runs when the game is not paused, has no pending pause countdown, is
            // not over and is not in a level-up delay.
            if (!paused && pauseTimer <= 0 && !gameOver && LevelUpTimer <= 0)
            {
                if (panic)
                {
                    // ElapsedGameTime.Milliseconds is only the millisecond component of the frame
                    // time (0–999), which covers a normal frame.
                    panicTimer += gameTime.ElapsedGameTime.Milliseconds;
                    // A panic sound plays once per panicInterval, which starts at 1000 ms and
                    // drops by 50 each time, down to a floor of 50.
                    if (panicTimer >= panicInterval)
                    {
                        panicTimer = 0;
                        SoundPlayer.PlayPanic();
                        panicInterval -= 50;
                        if (panicInterval < 50)
                            panicInterval = 50;
                    }
                }

                if (!freeze)
                {
                    timeLeft -= gameTime.ElapsedGameTime.Milliseconds;
                    // Whole seconds, rounded; under half a second reads 0.
                    timeTextBox.Text = "Time\n" + (timeLeft / 1000).ToString("0");

                    // The flash colour and state are reset every frame and then chosen by the
                    // threshold below.
                    timeTextBox.FlashColour = Color.Red;
                    timeTextBox.Flash = false;
                    // At or under 10000 ms the box flashes and panic starts. Above that, for
                    // example after a gem clear adds time, the panic state and the beep pacing
                    // reset, so the next panic starts again at 1000 ms intervals.
                    if (timeLeft <= 10000)
                    {
                        timeTextBox.Flash = true;
                        panic = true;
                    }
                    else
                    {
                        timeTextBox.Flash = false;
                        panicTimer = 0;
                        panicInterval = 1000;
                        panic = false;
                    }

                    // The text is forced to 0 so the display never shows a negative count after
                    // TimeUp.
                    if (timeLeft <= 0)
                    {
                        TimeUp();
                        timeTextBox.Text = "Time\n0";
                    }
                }
                else
                {
                    // While frozen, the clock does not drop and the box flashes grey instead of
                    // red.
                    timeTextBox.Flash = true;
                    timeTextBox.FlashColour = new Color(169, 169, 169, 255);
                }
            }
        }

        private void TimeUp()
        {
            gameOverTextBox.Text = "Time Up\nPress A to exit";
            // A 500 ms pauseTimer and gameOver together stop the Update block from running the
            // clock again.
            pauseTimer = 500;
            gameOver = true;
            SoundPlayer.PlayGameOverSFX();
            UpdateHighscore();
        }

        #region Rules

        protected override void LevelUp()
        {
            levelUp = false;
            pauseTimer = 0;
            LevelUpTimer = 0;
            // The level bonus is level × 100, so finishing level 3 adds 300. Overkill is added and
            // cleared, and the time bonus is added.
            score += level * 100;
            if (overKill > 0)
            {
                score += overKill;
                overKill = 0;
            }
            if (timeBonus > 0)
            {
                score += timeBonus;
            }
            // startingScore marks the start of the new level; the next level ends at startingScore +
            // level * 200.
            startingScore = score;
            level++;
            UpdatePlayerStats();
            totalSelected = 0;

            // Reaching level 15 grants a different award id for each difficulty.
            if (level == 15)
            {
                switch (difficulty)
                {
                    case Difficulty.Beginner:
                        AddAwardment(6);
                        break;
                    case Difficulty.Intermediate:
                        AddAwardment(7);
                        break;
                    case Difficulty.Expert:
                        AddAwardment(8);
                        break;
                }
            }
            CheckBlobMasterAwardment();
            levelTextBox.Text = "LEVEL\n" + level.ToString();
            SoundPlayer.PlayClearSFX();
            NewGame();

            panicTimer = 0;
            panicInterval = 1000;
            panic = false;

            // The clock was refilled to startingTime in LevelFinished. It now loses level ×
            // (startingTime − maxTime) / maxLevel ms; with this mode's times that is level × 43000
            // / maxLevel. Once that loss exceeds 43000, the clamp holds the clock at 17000.
            float diff = startingTime - maxTime;
            timeLeft -= level * (diff / maxLevel);
            if (timeLeft < maxTime)
                timeLeft = maxTime;
            timeTextBox.Text = "Time\n" + (timeLeft / 1000).ToString("#");

            paused = false;
            scoreTextBox.Text = "SCORE\n" + score.ToString();
        }

        protected override void LevelFinished()
        {
            base.LevelFinished();

            // Seconds are truncated before scaling: 23750 ms gives 23, for a bonus of 230.
            timeBonus = ((int)timeLeft / 1000) * 10;

            bonusTextBox.Text = "Level up" + "\n" +
                                "Level Bonus: " + ((level * 100).ToString()) + "\n" +
                                "Overkill Bonus: " + (overKill.ToString()) + "\n" +
                                "Time Bonus: " + (timeBonus.ToString("0"));

            // The refill comes after the bonus is computed, so the bonus reflects the time
            // actually left.
            timeLeft = startingTime;
        }

        protected override void RemoveSelectedGems()
        {
            // These checks are cumulative: clearing 20 gems earns all three awards.
            if (totalSelected >= 10)
                AddAwardment(10);
            if (totalSelected >= 15)
                AddAwardment(11);
            if (totalSelected >= 20)
                AddAwardment(12);

            // For example, clearing 6 gems scores 6 × 5 = 30 and takes 30 off nextLevel.
            int diff = totalSelected * (totalSelected - 1);
            nextLevel -= diff;
            // NEXT shows 0 rather than a negative number once the target is passed.
            if (nextLevel < 0)
            {
                nextLevelTextBox.Text = "NEXT" + "\n" + (0).ToString();
            }
            else
            {
                nextLevelTextBox.Text = "NEXT" + "\n" + nextLevel.ToString();
            }
            score += diff;
            pointsAddedTextBoxes.Add(new UI.TimedBox(null, "+" + diff.ToString(), new Rectangle((int)playerPos.X, (int)playerPos.Y, 32, 64), Color.Yellow, gameFont, 1000f));

            UpdatePlayerStats();

            // The level ends at startingScore + level × 200; at level 2 starting from 1000, that
            // is 1400. Finishing with one second or less left also grants award 14.
            if (score >= startingScore + (level * 100 * 2))
            {
                if (timeLeft <= 1000)
                    AddAwardment(14);
                LevelFinished();
            }

            // This runs after a possible LevelFinished, so added time lands on the refilled clock.
            // Five gems add 2500 ms, and the popup shows the integer-divided "+2".
            if (totalSelected >= 5)
            {
                int timeAdded = totalSelected * 500;
                timeLeft += timeAdded;
                pointsAddedTextBoxes.Add(new UI.TimedBox(null, "+" + (timeAdded / 1000).ToString("#"), new Rectangle((int)playerPos.X, (int)playerPos.Y - 32, 32, 64), Color.Green, gameFont, 1000f));
                timeTextBox.Text = "Time\n" + (timeLeft / 1000).ToString("#");
            }

            scoreTextBox.Text = "SCORE\n" + score.ToString();

            // Each selected gem becomes a falling particle and its cell is set to null. Only the
            // first one found plays the clear sound.
            bool playClearSFX = true;
            for (int x = 0; x < gameBoard.ArraySizeX; x++)
            {
                for (int y = 0; y < gameBoard.ArraySizeY; y++)
                {
                    if (gameBoard.BoardArray[x, y] != null && gameBoard.BoardArray[x, y].Selected)
                    {
                        Vector2 pos = new Vector2(gameBoardPos.X + gameBoard.BoardArray[x, y].Position.X, gameBoardPos.Y + gameBoard.BoardArray[x, y].Position.Y);
                        particleList.Add(new GemParticle(gameBoard.BoardArray[x, y].BlinkTexture, new Vector2(0, 5), pos));
                        gameBoard.BoardArray[x, y] = null;

                        if (playClearSFX)
                        {
                            playClearSFX = false;
                            SoundPlayer.PlayClearSFX();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
