/*
 * Survival-mode variant of the base game mode: it picks the leaderboard and stats files for the
 * chosen difficulty and runs the level transition. LevelFinished pauses play and shows the pending
 * bonuses. LevelUp later pays them out, advances the level, and recomputes both the drop speed and
 * the points needed for the next level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Zap.GamePlay
{
    class SurvivalMode : GameMode
    {
        public SurvivalMode(GraphicsDevice device, Difficulty difficulty, GameScreen screen) : base(device, difficulty, screen) 
        {
        }

        protected override void ModeSetUp()
        {
            freeze = false;
            freezeTimer = startingFreezeTimer;

            // Expert overrides the starting drop interval before LevelUp uses it in the speed
            // calculation.
            if (difficulty == Difficulty.Expert)
                startingDrop = 3500;

            switch (difficulty)
            {
                case Difficulty.Beginner:
                    publicFileName = Global.fileName_leaderboard_two_beginner;
                    savePrivateFileName = Global.fileName_stats_two_beginner;
                    break;
                case Difficulty.Intermediate:
                    publicFileName = Global.fileName_leaderboard_two_intermediate;
                    savePrivateFileName = Global.fileName_stats_two_intermediate;
                    break;
                case Difficulty.Expert:
                    publicFileName = Global.fileName_leaderboard_two_expert;
                    savePrivateFileName = Global.fileName_stats_two_expert;
                    break;
            }

            // Files load only when the chosen leaderboard name is not the "NONE" marker.
            if (publicFileName != "NONE")
                LoadFiles();    
        }

        protected override void LevelFinished()
        {
            this.levelTextBox.Flash = true;
            SoundPlayer.PlayLevelUpSFX();
            levelUp = true;
            // nextLevel only turns negative once the player has passed the target, so the bonus is
            // positive only then. For example, nextLevel -5 gives 50, while an unmet target gives
            // zero or less and LevelUp skips it.
            overKill = nextLevel * -1 * 10;
            bonusTextBox.Text = "Level up" + "\n" + "Level Bonus: " + (level * 100).ToString() + "\n" + "Overkill Bonus: " + overKill.ToString();
            paused = true;
        }

        protected override void LevelUp()
        {
            levelUp = false;
            pauseTimer = 0;
            LevelUpTimer = 0;
            // Pays the bonus for the level just finished, before the increment, which matches the
            // figure LevelFinished showed.
            score += level * 100;

            if (overKill > 0)
            {
                score += overKill;
                overKill = 0;
            }

            startingScore = score;

            level++;

            UpdatePlayerStats();

            totalSelected = 0;

            // Grants awardment 3, 4 or 5 when the new level is exactly 15 on beginner,
            // intermediate or expert.
            if (level == 15)
            {
                switch (difficulty)
                {
                    case Difficulty.Beginner:
                        AddAwardment(3);
                        break;
                    case Difficulty.Intermediate:
                        AddAwardment(4);
                        break;
                    case Difficulty.Expert:
                        AddAwardment(5);
                        break;
                }
            }

            CheckBlobMasterAwardment();

            this.levelTextBox.Text = "LEVEL" + "\n" + level;

            SoundPlayer.PlayClearSFX();
            // base level speed
            tickTimer = 0;
            tickTimerInterval = 1000;
            gameOver = false;

            // level speed increase
            dropTime = startingDrop;

            float diff = startingDrop - maxDrop;
            int l = level;

            if (l > maxLevel)
                l = maxLevel;

            // Drop time falls linearly from startingDrop toward maxDrop, with the level capped at
            // maxLevel. For example, startingDrop 3500, maxDrop 500, maxLevel 20 and level 4 give
            // 3500 - 4 * 150 = 2900.
            dropTime -= l * (diff / maxLevel);

            if (dropTime > startingDrop)
                dropTime = startingDrop;

            playerY = this.gameBoard.ArraySizeY - 1;
            // Puts the player on the bottom row, using 32-pixel cells measured from the board
            // origin.
            playerPos = new Vector2(gameBoardPos.X + playerX * 32, gameBoardPos.Y + playerY * 32);
            zapping = false;
            zapPressed = false;
            zappingDir = -1;

            // The target is twice the level times 100, so reaching level 4 sets it to 800.
            nextLevel = level * 100 * 2;
            this.nextLevelTextBox.Text = "NEXT" + "\n" + nextLevel;

            paused = false;
            this.scoreTextBox.Text = "SCORE" + "\n" + score;
        }
    }
}
