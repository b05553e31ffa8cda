using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

using EasyStorage;

using Zap.UI;

using Awardment;

namespace Zap.GamePlay
{
    internal class GameMode
    {

        #region Memembers

        //The Highscores
        protected int[] highScores = new int[10];
        //The Names of the ppl who got the Highscores
        protected string[] highScoresNames = new string[10];
        //The combined highscores and names to be used in the ScoreTable
        protected string[] highScoresAndNames = new string[10];

        //Time to wait till block drops
        protected TimeSpan dropTimer = TimeSpan.Zero;
        //How often a blcok drops
        protected float dropTime = 5000f;

        //The gemParticles
        protected List<GemParticle> particleList = new List<GemParticle>();

        //Points that will be added to score when time is up
        protected List<int> pointsToAdd = new List<int>();
        //Text box for the Points added
        protected List<TimedBox> pointsAddedTextBoxes = new List<TimedBox>();

        //Direction of zap
        protected int zappingDir = -1;

        //Start level
        protected int level = 1;

        //difficulty
        protected Difficulty difficulty;

        //The screen that owns this game mode
        protected GameScreen screen;

        protected int tablePosition = 11;

        //Width and height
        protected int boardHeight = 17;
        protected int boardWidth = 11;

        //get the content manager
        protected ContentManager content;

        //The game board
        protected GameBoard gameBoard;

        //Graphics device
        protected GraphicsDevice device;

        #region PlayerStats

        //The Player x position
        protected int playerX;
        //The Player y position
        protected int playerY;

        //if the player is in a hole for longer the a certain amount of time this will be set to false
        int playerLastX;
        float playerLastElapsed = 2000f;

        //The current gem type selected
        protected Gem playerGem = null;
        //Brings up the gem type if both pressed
        protected Gem playerSpareGem = null;

        //The texture for the player
        protected Texture2D playerTexture;

        //Particle texture
        protected Texture2D particleTexture;


        #endregion

        #region Background

        //Back ground texture
        protected Texture2D backGroundTexture = null;
        //The Path for the player
        protected Texture2D path;

        #endregion

        //What gem type is selected
        protected GemType selectedGemType = GemType.None;
        //How many have been selected
        protected int totalSelected = 0;

        //The position of the board
        protected Vector2 gameBoardPos;
        //the position of the player
        protected Vector2 playerPos;

        //Bool for when game is over
        protected bool gameOver;



        //Key presses
        protected bool leftPressed;
        protected bool rightPressed;
        protected bool zapPressed;
        protected bool swapPressed;

        //If the player is zapping
        protected bool zapping;

        //Score
        protected int score;


        //if there is too many points we can use them later
        protected int overKill;

        //The score at the start of the current level
        protected int startingScore;

        //Next level bonus
        protected int nextLevel;

        //if its going to the next level
        protected bool levelUp;

        //Bomb
        protected bool bombSpawned;
        protected float bombSpawnTimer;

        //Freeze
        protected bool freeze;

        //progressbar things
        protected float pointTimer;

        #region CountDownTime
        protected Texture2D countDownOne;
        protected Texture2D countDownTwo;
        protected Texture2D countDownThree;
        protected Texture2D countDownGo;

        #endregion

        //Pause game stuff
        protected RenderTarget2D renderTarget;
        protected bool paused;
        protected float pauseTimer;



        #region TextBoxes

        //UI Text Boxes
        protected Textbox scoreTextBox;
        protected Textbox plusPointsTextBox;

        //time 
        protected Textbox timeTextBox;
        protected bool showTime;

        //level
        protected Textbox levelTextBox;

        //next level
        protected Textbox nextLevelTextBox;

        protected Textbox hiScoreTextBox;
        protected Textbox bestChainTextBox;
        protected Textbox bestLevelTextBox;

        //level up
        protected float LevelUpTimer;
        protected Textbox bonusTextBox;

        //GameOver
        protected Textbox gameOverTextBox;

        //Scoretable
        protected ScoreTable table;

        protected SpriteFont gameFont;
       
        #endregion

        #region Config

        protected string publicFileName = "NONE";
        protected string savePrivateFileName = "NONE";

        #endregion

        #region PlayerStats

        protected int statHighscore, statBestChain, statBestLevel;

        #endregion

        //The max level
        protected int maxLevel = 15;

        #region Difficulty Stats

        protected float startingDrop = 5000f;
        protected float maxDrop = 750f;

        protected float freezeTimer = 10000f;
        protected float startingFreezeTimer = 10000f;

        #endregion

        #region Freeze Tick

        protected float tickTimer = 10000f;
        protected float tickTimerInterval = 1000f;

        #endregion

        //The random number generator
        protected static Random rand = new Random();

        //When the game starts how long till the player moves
        protected float startCountDown = 4000f;
        protected bool playCountSound = true;

        #endregion


        #region Properties

        public Difficulty Difficulty { get { return difficulty; } }

        public bool GameOver { get { return gameOver; } }

        public RenderTarget2D RenderTarget { get { return renderTarget; } }

        //Pause the game. When its paused the player cant move or use items
        public bool Paused
        {
            get { return paused; }
            set
            {
                pauseTimer = 500f;
                paused = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new game mode instance
        /// </summary>
        public GameMode()
        {
        }

        public GameMode(GraphicsDevice device, Difficulty difficulty, GameScreen screen)
        {
            this.device = device;
            this.difficulty = difficulty;

            this.screen = screen;

            renderTarget = new RenderTarget2D(this.device, device.Viewport.Width, device.Viewport.Height);

            gameBoard = new GameBoard(this.device, boardWidth, boardHeight);
        }

        #endregion

        #region ModeSetUp

        /// <summary>
        /// The basic game mode being player. This loads the high scores, and sets difficulty specific variables.
        /// </summary>
        protected virtual void ModeSetUp()
        {
            // Expert starts with a faster drop, which every later level scales from in NewGame.
            if (difficulty == Difficulty.Expert)
            {
                startingDrop = 3500f;
            }

            //Set the publicFileName and savePrivateFileName
            switch (difficulty)
            {
                case Difficulty.Beginner:
                    {
                        publicFileName = Global.fileName_leaderboard_one_beginner;
                        savePrivateFileName = Global.fileName_stats_one_beginner;
                    } break;

                case Difficulty.Intermediate:
                    {
                        publicFileName = Global.fileName_leaderboard_one_intermediate;
                        savePrivateFileName = Global.fileName_stats_one_intermediate;
                    } break;

                case Difficulty.Expert:
                    {
                        publicFileName = Global.fileName_leaderboard_one_expert;
                        savePrivateFileName = Global.fileName_stats_one_expert;
                    } break;

            }

            //If time is not infinite load and set the hightScores
            if (publicFileName != "NONE")
            {
                LoadFiles();
            }
        }

        /// <summary>
        /// Handles the on end of showing the get name for high score dialog
        /// </summary>
        /// <param name="result"></param>
        private void OnEndShowKeyboardInput(IAsyncResult result)
        {
            //Get the result of the dialog
            string returnValue = Guide.EndShowKeyboardInput(result);

            // The async state holds the table index given in UpdateHighscore.
            int id = (int)result.AsyncState;

            //Check if it just pressed ok or nothing
            if(returnValue != null)
            {
            // An empty entry falls back to the gamertag. A cancelled dialog (null) falls back the
            // same way in the else branch below.
            if (returnValue == "")
            {
                SignedInGamer gamer = Gamer.SignedInGamers[screen.ControllingPlayer.Value];
                if(gamer != null)
                returnValue = Helper.CheckForChars(gamer.Gamertag, gameFont);
                else
                    returnValue = "Nameless";
            }

            string theResult = "";

                //make sure the name is not more the 15 char
            if (returnValue.Length > 15)
            {
                for (int i = 0; i < 15; i++)
                {
                    theResult = theResult + returnValue[i];
                }
            }
            else
                theResult = returnValue;

            theResult = Helper.CheckForChars(theResult, gameFont);
            highScoresNames[id] = theResult;
            }
            else
            {
                SignedInGamer gamer = Gamer.SignedInGamers[screen.ControllingPlayer.Value];
                if (gamer != null)
                    highScoresNames[id] = Helper.CheckForChars(gamer.Gamertag, gameFont);
                else
                    highScoresNames[id] = "Nameless";
            }
          

            highScoresAndNames[id] = highScoresNames[id] + "\n" + highScores[id];
            
            table.UpdateData(highScoresAndNames);
        }

        /// <summary>
        /// Update the High scores
        /// </summary>
        protected void UpdateHighscore()
        {
            //reset the table position to nothing
            tablePosition = 11;

            //if thecore is more the 1 find its position in the highscores
            if (score > 0)
            {
                for (int i = 0; i < highScores.Length; i++)
                {
                    // Scans every slot and keeps the lowest index whose score is beaten or tied. A
                    // tie places the new score above the old one.
                    if (score >= highScores[i] && tablePosition > i)
                        tablePosition = i;
                }

                //if it is in the table then sort and make a space for it and ask for its name
                if (tablePosition < 11)
                {
                    // Shifts the entries below the new slot down by one, so the last entry drops
                    // off the table. The name for the new slot is filled in later by the keyboard
                    // callback.
                    for (int i = highScores.Length - 1; i > tablePosition; i--)
                    {
                        if (i - 1 >=  tablePosition)
                        {
                            highScores[i] = highScores[i - 1];
                            highScoresNames[i] = highScoresNames[i - 1];
                        }
                    }
                    highScores[tablePosition] = score;

                    // The name prompt is only shown if the Guide is not already open. Otherwise
                    // the slot keeps the name it had before the shift, while the new score is in
                    // place.
                    if (!Guide.IsVisible)
                    {
                        try
                        {
                            //Parameters for getting players name
                            string title = "New Highscore";
                            string description = "New Highscore, please enter your name.";
                            SignedInGamer gamer = Gamer.SignedInGamers[screen.ControllingPlayer.Value];
                            string defaultName = "Nameless";
                            if (gamer != null)
                                defaultName = gamer.Gamertag;

                            //Show the gui and pass the call back method
                            Guide.BeginShowKeyboardInput(screen.ControllingPlayer.Value, title, description, defaultName, OnEndShowKeyboardInput, tablePosition);
                        }
                        catch(System.InvalidCastException)
                        {
                        }

                    }
                }
            }

            //combine the names and highscores into strings
            for (int i = 0; i < highScores.Length; i++)
            {
                highScoresAndNames[i] = highScoresNames[i] + "\n" + highScores[i];
            }

            //update the scortable
            table.UpdateData(highScoresAndNames);
        }

        /// <summary>
        /// When game mode exits
        /// </summary>
        public bool ExitModeCallback()
        {
            // Exit is only allowed once any pause delay has run out, so the save only happens once
            // the game is allowed to leave.
            if (pauseTimer == 0f)
            {
                saveHighscore();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Saves the highscore
        /// </summary>
        protected void saveHighscore()
        {
            SignedInGamer mainPlayer = Gamer.SignedInGamers[LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One)];

            if (!Guide.IsTrialMode)
            {
                //saving the hightscore
                if (Global.SharedSaveDevice.IsReady && publicFileName != "NONE")
                {
                    // Each entry is written as a score line then a name line. LoadFiles reads them
                    // back in that same order and expects exactly ten pairs.
                    Global.SharedSaveDevice.SaveAsync(Global.containerName, publicFileName,
                     delegate(Stream stream)
                     {

                         using (StreamWriter writer = new StreamWriter(stream))
                         {
                             

                             for (int i = 0; i < highScores.Length; i++)
                             {

                                 writer.WriteLine(highScores[i]);
                                 writer.WriteLine(highScoresNames[i]);
                             }

                         }
                     });
                }
              

                //saving the player stats
                if (mainPlayer != null && Global.PlayerSaveDevice != null)
                    SavePlayer();
            }
        }

        /// <summary>
        /// Loads the files for the hightscores and player. 
        /// as this is done just after the screen loads the highscores will be loaded as soon as the first game screen gotten
        /// </summary>
        protected void LoadFiles()
        {
            SignedInGamer mainPlayer = Gamer.SignedInGamers[LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One)];

            if (!Guide.IsTrialMode)
            {
                //load the high scores
                if (Global.SharedSaveDevice.IsReady && Global.SharedSaveDevice.FileExists(Global.containerName, publicFileName))
                {
                    Global.SharedSaveDevice.Load(Global.containerName, publicFileName, delegate(Stream stream)
                    {
                        //Load each score and name, and combined them
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            for (int i = 0; i < highScores.Length; i++)
                            {
                                // int.Parse throws if the file has fewer lines or a line is not a
                                // number.
                                highScores[i] = int.Parse(reader.ReadLine());
                                highScoresNames[i] = reader.ReadLine();

                                highScoresAndNames[i] = highScoresNames[i] + "\n" + highScores[i];
                            }

                            
                        }
                    });
                }
                   

                //load the player
                if (mainPlayer != null && Global.PlayerSaveDevice != null)
                    LoadPlayerSave();
            }
        }

        /// <summary>
        /// Load the player stats
        /// </summary>
        protected void LoadPlayerSave()
        {
            if (Global.PlayerSaveDevice.IsReady && Global.PlayerSaveDevice.FileExists(Global.containerName, savePrivateFileName))
            {
                Global.PlayerSaveDevice.Load(Global.containerName, savePrivateFileName,
                    delegate(Stream stream)
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            // Field order must match SavePlayer: highscore, best chain, best
                            // level.
                            statHighscore = int.Parse(reader.ReadLine());
                            statBestChain = int.Parse(reader.ReadLine());
                            statBestLevel = int.Parse(reader.ReadLine());

                        }
                    });
            }

            //set up teh TextBoxes
            hiScoreTextBox.Text = "HIGHSCORE\n" + statHighscore;
            bestLevelTextBox.Text = "HIGHEST LEVEL\n" + statBestLevel;
            bestChainTextBox.Text = "BEST CHAIN\n" + statBestChain;
        }

        /// <summary>
        /// Save Player stats
        /// </summary>
        protected void SavePlayer()
        {
            if (Global.PlayerSaveDevice.IsReady)
            {
                if (savePrivateFileName != "NONE")
                {
                    Global.PlayerSaveDevice.SaveAsync(Global.containerName, savePrivateFileName,
                           delegate(Stream stream)
                           {

                               using (StreamWriter writer = new StreamWriter(stream))
                               {
                                   writer.WriteLine(statHighscore);
                                   writer.WriteLine(statBestChain);
                                   writer.WriteLine(statBestLevel);
                               }
                           });
                }
            }
        }

        /// <summary>
        /// Update player stats so when game is exited it will be saved. 
        /// </summary>
        protected virtual void UpdatePlayerStats()
        {
            if (score > statHighscore)
            {
                statHighscore = score;
                hiScoreTextBox.Text = "HIGHSCORE\n" + statHighscore;
                hiScoreTextBox.Flash = true;
            }

            if (level > statBestLevel)
            {
                statBestLevel = level;
                bestLevelTextBox.Text = "HIGHEST LEVEL\n" + statBestLevel;
                bestLevelTextBox.Flash = true;
            }

            if (totalSelected > statBestChain)
            {
                statBestChain = totalSelected;
                bestChainTextBox.Text = "BEST CHAIN\n" + statBestChain;
                bestChainTextBox.Flash = true;
            }
        }
        #endregion

        #region LoadContent

        public virtual void LoadContent(ContentManager content)
        {
            this.content = content;

            //Set up the game board
            gameBoard.LoadContent(content);

            //Set the game board position in the center of the renderTarget
            gameBoardPos = new Vector2((device.Viewport.Width / 2) - (gameBoard.RenderTarget.Width / 2), (device.Viewport.Height / 2) - (gameBoard.RenderTarget.Height / 2));

            playerY = gameBoard.ArraySizeY - 1;
            playerX = gameBoard.ArraySizeX / 2;
            playerPos = new Vector2(gameBoardPos.X + (playerX * 32), gameBoardPos.Y + (playerY * 32));

            //The countdown images
            countDownOne = content.Load<Texture2D>("Zap//1");
            countDownTwo = content.Load<Texture2D>("Zap//2");
            countDownThree = content.Load<Texture2D>("Zap//3");
            countDownGo = content.Load<Texture2D>("Zap//GO");


            // Load in all the textures
            //Player Texture
            playerTexture = content.Load<Texture2D>("Zap//cursor");

            //Path
            path = content.Load<Texture2D>("Zap//path");

            //Particle Texture
            particleTexture = content.Load<Texture2D>("Zap//Gems//Blob");

            //Background Texture
            backGroundTexture = content.Load<Texture2D>("Zap//Background");

            //The textbox for the text boxes
            Texture2D boxTexture = content.Load<Texture2D>("UI//TextBox");

            //Game Font
            gameFont = content.Load<SpriteFont>("gamefont");

            //Create The Text boxes
            scoreTextBox = new Textbox(boxTexture, "SCORE\n" + score, new Rectangle((int)gameBoardPos.X - 256 - 10, (int)gameBoardPos.Y, 256, 64), Color.Yellow, gameFont);
            plusPointsTextBox = new Textbox(null, "", new Rectangle(scoreTextBox.Rect.Right - 64, scoreTextBox.Rect.Top, 32, 64), Color.Yellow, gameFont);

            //Set the next tex box to under the specific textboxes
            Rectangle tempRect = scoreTextBox.Rect;
            tempRect.Y += tempRect.Height + 10;

            //If its a time based game mode set the haveTime flag to true
            if(!showTime)
            levelTextBox = new Textbox(boxTexture, "LEVEL\n" + level, tempRect, Color.Yellow, gameFont);
            else 
            {
                timeTextBox = new Textbox(boxTexture, "TIME\n" + 60, tempRect, Color.Yellow, gameFont);
                tempRect = timeTextBox.Rect;
                tempRect.Y += tempRect.Height + 10;

                levelTextBox = new Textbox(boxTexture, "LEVEL\n" + level, tempRect, Color.Yellow, gameFont);
            }

            //repeat the above process
            tempRect = levelTextBox.Rect;
            tempRect.Y += tempRect.Height + 10;

            nextLevelTextBox = new Textbox(boxTexture, "NEXT\n" + (level * 100), tempRect, Color.Yellow, gameFont);
            tempRect = nextLevelTextBox.Rect;
            tempRect.Y += tempRect.Height + 10;

            hiScoreTextBox = new Textbox(boxTexture, "HIGHSCORE\n" + statHighscore, tempRect, Color.Yellow, gameFont);
            tempRect = hiScoreTextBox.Rect;
            tempRect.Y += tempRect.Height + 10;

            bestChainTextBox = new Textbox(boxTexture, "BEST CHAIN\n" + statBestChain, tempRect, Color.Yellow, gameFont);

            tempRect = bestChainTextBox.Rect;
            tempRect.Y += tempRect.Height + 10;

            bestLevelTextBox = new Textbox(boxTexture, "HIGHEST LEVEL\n" + statBestLevel, tempRect, Color.Yellow, gameFont);

            #region Bonus TextBox

            //Bonus textbox for the bonus displayed in the middle of the screen between levels
            tempRect = new Rectangle(0, 0, 256, 128);

            tempRect.X = 640 - (tempRect.Width / 2);
            tempRect.Y = 360 - (tempRect.Height / 2);

            bonusTextBox = new Textbox(boxTexture, "LEVEL UP\nBonus: 100 ", tempRect, Color.Yellow, gameFont);

            #endregion

            #region GameOver TextBox

            //GameOver Textbox
            gameOverTextBox = new Textbox(boxTexture, "Game Over\nPress A to exit", tempRect, Color.Yellow, gameFont);

            #endregion

            //Set the High scores rect
            tempRect.X = (int)gameBoardPos.X + ((boardWidth) * 32) + 10;
            tempRect.Y = (int)gameBoardPos.Y;
            tempRect.Width = 320;
            tempRect.Height = boardHeight * 32;

            //Load the game mode
           

          

           ModeSetUp();

            Texture2D tableTexture = content.Load<Texture2D>("UI//Table");

            string title = "Highscores";

            switch (difficulty)
            {
                case Difficulty.Beginner:
                    title = "Beginner - " + title; break;
                case Difficulty.Intermediate:
                    title = "Intermediate - " + title; break;
                case Difficulty.Expert:
                    title = "Expert - " + title; break;
            }

            table = new ScoreTable(tableTexture, tempRect, 2, 10, title, Color.Yellow, gameFont, highScoresAndNames);


            //Set the player position
            playerY = gameBoard.ArraySizeY - 1;
            playerX = gameBoard.ArraySizeX / 2;
            playerPos = new Vector2(gameBoardPos.X + (playerX * 32), gameBoardPos.Y + (playerY * 32));

            // NewGame uses nextLevelTextBox, so it must come after the boxes are created.
            NewGame();
        }

        /// <summary>
        /// Reset everything so game is completely new
        /// </summary>
        protected void NewGame()
        {
            freeze = false;
            freezeTimer = startingFreezeTimer;
            tickTimer = 0f;
            tickTimerInterval = 1000f;

            playerLastX = playerX;

            gameOver = false;
            gameBoard.Reset();
            playerGem = null;

            //Set up the drop speed
            dropTime = startingDrop;
            float temp = startingDrop - maxDrop;
            int tempLevel = level;

            if (tempLevel > maxLevel)
                tempLevel = maxLevel;

            // Drop time falls linearly from startingDrop to maxDrop as the level rises, and is
            // capped at maxLevel. With 5000 and 750 over 15 levels, each level takes off about 283
            // ms, so level 1 gives about 4717 ms and level 15 gives 750 ms.
            dropTime -= tempLevel * (temp / maxLevel);

            // The clamp only matters if level is zero or negative, which would otherwise push the
            // drop time above the starting value.
            if (dropTime > startingDrop)
                dropTime = startingDrop;

            // The number of starting rows follows the level and is clamped to 1..7, so level 10
            // starts with 7 filled rows.
            int startHeight = level;

            if (startHeight > 7)
                startHeight = 7;
            else if (startHeight < 1)
                startHeight = 1;

            //Set up a new board to play
            for (int x = 0; x < gameBoard.ArraySizeX; x++)
            {
                for (int y = 0; y < startHeight; y++)
                {
                    AddRandGem(x, y);
                }
            }

            //Reset player
            playerY = gameBoard.ArraySizeY - 1;
            playerPos = new Vector2(gameBoardPos.X + (playerX * 32), gameBoardPos.Y + (playerY * 32));

            playerGem = null;
            zapping = false;
            zapPressed = false;
            zappingDir = -1;

            //Set next level
            nextLevel = level * 100 * 2;
            nextLevelTextBox.Text = "NEXT\n" + nextLevel;
        }

        /// <summary>
        /// Add a rand gem based on the difficulty
        /// </summary>
        protected void AddRandGem(int x, int y)
        {
            int levelBombChance = 1;

            int tempNum = 200;

            int randMax = 3;

            switch (difficulty)
            {
                case Difficulty.Beginner:
                    {
                        levelBombChance = 5;
                        randMax = 3;
                        tempNum = rand.Next(100);
                    } break;

                case Difficulty.Intermediate:
                    {
                        tempNum = rand.Next(130);
                        int tempLevel = rand.Next(100);
                        // The chance of a fourth colour grows with the level. 100/maxLevel is
                        // integer 6, so at level 5 the test is roll >= 70, about a 30% chance, and
                        // from about level 17 it always passes.
                        if (tempLevel >= 100 - (level * (100 / maxLevel)))
                        {
                            randMax = 4;
                        }
                        else
                            randMax = 3;
                    } break;

                case Difficulty.Expert:
                    {
                        tempNum = rand.Next(150);
                        randMax = 4;
                    } break;

            }

            if (gameBoard.BoardArray[x, y] == null)
            {

                // A roll at or under levelBombChance spawns a special gem. Beginner has 6 of 100
                // values that hit (0..5). Intermediate has 2 of 130 and Expert has 2 of 150. Only
                // one special gem can exist until bombSpawnTimer runs out.
                if (tempNum <= levelBombChance && !bombSpawned)
                {
                    SoundPlayer.PlayPowerSFX();
                    bombSpawned = true;
                    bombSpawnTimer = 5000f;
                    // A fresh roll splits the special gem evenly between Bomb and Time.
                    tempNum = rand.Next(100);
                    if (tempNum < 50)
                        gameBoard.AddGem(GemType.Bomb, x, y);
                    else
                        gameBoard.AddGem(GemType.Time, x, y);
                }
                else
                {
                    // Case order maps roll 0 to Red, 1 to Green, 2 to Blue and 3 to Yellow, so
                    // with randMax 3 Yellow never appears.
                    tempNum = rand.Next(randMax);

                    switch (tempNum)
                    {
                        case 0:
                            {
                                gameBoard.AddGem(GemType.Red, x, y);

                            } break;

                        case 2:
                            {
                                gameBoard.AddGem(GemType.Blue, x, y);

                            } break;

                        case 1:
                            {
                                gameBoard.AddGem(GemType.Green, x, y);

                            } break;

                        case 3:
                            {
                                gameBoard.AddGem(GemType.Yellow, x, y);

                            } break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Find all the gems of type in the board
        /// </summary>
        /// <param name="type">Type to match</param>
        protected void FindAllOfType(int xPos, int yPos)
        {
            GemType type = gameBoard.BoardArray[xPos, yPos].GemType;

            totalSelected = 0;

            for (int x = 0; x < gameBoard.ArraySizeX; x++)
            {
                for (int y = 0; y < gameBoard.ArraySizeY; y++)
                {
                    if (gameBoard.BoardArray[x, y] != null)
                    {
                        if (gameBoard.BoardArray[x, y].GemType == type)
                        {
                            gameBoard.BoardArray[x, y].Shake = true;
                            gameBoard.BoardArray[x, y].Selected = true;

                            totalSelected += 1;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Find the gems that are of the selected type
        /// </summary>
        protected void FindSelectedGem(int xPos, int yPos)
        {
            totalSelected = 0;

            //Set all the gems selected to false
            for (int x = 0; x < gameBoard.ArraySizeX; x++)
            {
                for (int y = 0; y < gameBoard.ArraySizeY; y++)
                {
                    if (gameBoard.BoardArray[x, y] != null)
                    {
                        gameBoard.BoardArray[x, y].Selected = false;
                        // Clears Shake on the start cell only, inside the loop. Shake on other
                        // gems is left as it was.
                        gameBoard.BoardArray[xPos, yPos].Shake = false;
                    }

                }
            }

            //If there is a gem in the position start highlighting
            if (gameBoard.BoardArray[xPos, yPos] != null)
            {
                totalSelected += 1;
                //The first player gem is just to see if the play wants to match it up
                gameBoard.BoardArray[xPos, yPos].Selected = true;
                gameBoard.BoardArray[xPos, yPos].Shake = true;

                //Set the gem type
                selectedGemType = playerGem.GemType;

                SelectSurrounding(selectedGemType, xPos, yPos);

                //If the total selected is only one dont select it
                if (totalSelected == 1)
                {
                    selectedGemType = GemType.None;
                    gameBoard.BoardArray[xPos, yPos].Selected = false;
                    gameBoard.BoardArray[xPos, yPos].Shake = false;
                }
            }

        }


        /// <summary>
        /// Matches up the gems around the types given
        /// </summary>
        /// <param name="type">The type of gem we want to match</param>
        /// <param name="x">the gem's arrayX</param>
        /// <param name="y">the gem's arrayY</param>
        protected void SelectSurrounding(GemType type, int x, int y)
        {
            //Match it up to the right

            if (x < gameBoard.ArraySizeX - 1)
            {
                MatchColour(type, x + 1, y);
            }
            //Left
            if (x > 0)
            {
                MatchColour(type, x - 1, y);
            }
            //Up
            if (y < gameBoard.ArraySizeY - 1)
            {
                MatchColour(type, x, y + 1);
            }
            //Down
            if (y > 0)
            {
                MatchColour(type, x, y - 1);
            }

        }

        /// <summary>
        /// Check to see if the gem in the array position is the same type 
        /// </summary>
        /// <param name="type">Is the gem the same type</param>
        /// <param name="x">gem's arryaX</param>
        /// <param name="y">gem's arrayY</param>
        protected void MatchColour(GemType type, int x, int y)
        {
            //Check to see if the gem is not null then match it up
            if (gameBoard.BoardArray[x, y] != null)
            {
                //If the gem at the position is not selected then it can be
                if (!gameBoard.BoardArray[x, y].Selected)
                {
                    //The gem at the position is the same as the type then select it
                    if (gameBoard.BoardArray[x, y].GemType == type)
                    {
                        totalSelected += 1;
                        gameBoard.BoardArray[x, y].Selected = true;
                        gameBoard.BoardArray[x, y].Shake = true;
                        // Recursive flood fill. The Selected flag stops cells from being visited
                        // twice, so the fill ends, but the recursion depth grows with the group
                        // size.
                        SelectSurrounding(type, x, y);//move on to its surrounding gems

                    }
                }

            }
        }


        #region Remove Gem

        /// <summary>
        /// If the level is finished reset the game board and go onto the next level
        /// </summary>
        protected virtual void LevelFinished()
        {
            levelTextBox.Flash = true;
            bool first = true;
            //Remove all the gems
            for (int x = 0; x < gameBoard.ArraySizeX; x++)
            {
                for (int y = 0; y < gameBoard.ArraySizeY; y++)
                {
                    if (gameBoard.BoardArray[x, y] != null)
                    {
                        Vector2 pos = new Vector2(gameBoardPos.X + gameBoard.BoardArray[x, y].Position.X, gameBoardPos.Y + gameBoard.BoardArray[x, y].Position.Y);

                        particleList.Add(new GemParticle(gameBoard.BoardArray[x, y].BlinkTexture, new Vector2(0f, 5f), pos));

                        gameBoard.BoardArray[x, y] = null;

                        if (first)
                        {
                            first = false;
                            SoundPlayer.PlayClearSFX();
                        }
                    }
                }
            }

            SoundPlayer.PlayLevelUpSFX();

            //Pause the game, so when all the points are added the game stays paused
            LevelUpTimer = 3000f;
            // nextLevel is zero or negative here, so the points gone past the target become a
            // positive overkill worth ten times the excess. For example, nextLevel -12 gives an
            // overkill of 120.
            overKill = nextLevel * -1 * 10;
            bonusTextBox.Text = "Level up\nLevel Bonus: " + (level * 100) + "\nOverkill Bonus: " + overKill;
            paused = true;
        }

        /// <summary>
        /// Remove the selected gems
        /// </summary>
        protected virtual void RemoveSelectedGems()
        {
            //Add Awardments
            if (totalSelected >= 10 && playerGem.GemType != GemType.Bomb)
                AddAwardment(10);

            if (totalSelected >= 15 && playerGem.GemType != GemType.Bomb)
                AddAwardment(11);
            if (totalSelected >= 20 && playerGem.GemType != GemType.Bomb)
                AddAwardment(12);

            // Points grow with the square of the chain: toAdd = n*(n-1), so a chain of 2 gives 2,
            // 5 gives 20 and 10 gives 90. A single gem gives 0.
            int toAdd = totalSelected * (totalSelected - 1);

            //Set points to add 
            nextLevel = nextLevel - toAdd;
            if (nextLevel < 0)
                nextLevelTextBox.Text = "NEXT\n" + 0;
            else
                nextLevelTextBox.Text = "NEXT\n" + nextLevel;

            score += toAdd;

            pointsAddedTextBoxes.Add(new TimedBox(null,
                                    "+" + toAdd,
                                    new Rectangle((int)playerPos.X, (int)playerPos.Y, 32, 64),
                                    Color.Yellow, gameFont, 1000));

            UpdatePlayerStats();

            // Level target is twice level*100 above the score at the start of the level, so level
            // 3 needs 600 more points. This matches the nextLevel value set in NewGame.
            if (score >= startingScore + (level * 100 * 2))
            {
                LevelFinished();
            }

            scoreTextBox.Text = "SCORE\n" + score;

            //Remove the gems
            bool firstTime = true;
            for (int x = 0; x < gameBoard.ArraySizeX; x++)
            {
                for (int y = 0; y < gameBoard.ArraySizeY; y++)
                {
                    if (gameBoard.BoardArray[x, y] != null)
                    {
                        if (gameBoard.BoardArray[x, y].Selected)
                        {
                            Vector2 pos = new Vector2(gameBoardPos.X + gameBoard.BoardArray[x, y].Position.X, gameBoardPos.Y + gameBoard.BoardArray[x, y].Position.Y);
                            particleList.Add(new GemParticle(gameBoard.BoardArray[x, y].BlinkTexture, new Vector2(0f, 5f), pos));
                            gameBoard.BoardArray[x, y] = null;

                            if (firstTime)
                            {
                                firstTime = false;

                                SoundPlayer.PlayClearSFX();
                            }

                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// While the player is zapping we will move up and down to find a spot to land, add to tha gem board, or destoy
        /// blocks
        /// </summary>
        protected void Zap()
        {
            // Runs while zapping up, or while returning down after a zap until the player is back
            // on the bottom row.
            if (zapping || playerY < gameBoard.ArraySizeY - 1)
            {
                playerY += zappingDir;

                if (playerY >= gameBoard.ArraySizeY)
                {

                    playerY = gameBoard.ArraySizeY - 1;

                }

                if (playerGem != null)
                {
                    playerGem.ArrayX = playerX;
                    playerGem.ArrayY = playerY;
                }

                //Check to see if you can dock
                if (playerY >= 0 && playerY < gameBoard.ArraySizeY)
                {
                    // Docking only happens on the way up, when the next cell holds a gem. The
                    // direction then flips so the player travels back down.
                    if (gameBoard.BoardArray[playerX, playerY] != null && zappingDir < 0)
                    {
                        zapping = false;

                        zappingDir *= -1;

                       

                        //If the player gem is a time slow the game down a bit
                        if (playerGem != null && playerGem.GemType == GemType.Time)
                        {
                            SoundPlayer.PlayClearSFX();
                            freeze = true;
                            particleList.Add(new GemParticle(playerGem.Texture, new Vector2(0f, 5f), playerGem.Position + gameBoardPos));
                            playerGem = null;
                        }
                        else if (playerGem != null && playerGem.GemType == GemType.Bomb)
                        {
                            //If the gem is a bome blow up all the gems of type in the position
                            RemoveSelectedGems();
                            playerGem = null;
                        }
                        else if (playerGem == null || playerGem.GemType != gameBoard.BoardArray[playerX, playerY].GemType)
                        {
                            //If the player gem is null or the player gem is not the same as the gem in the game board then add it to the game board
                            Gem temp = gameBoard.BoardArray[playerX, playerY];
                            gameBoard.BoardArray[playerX, playerY] = playerGem;
                            playerGem = temp;
                        }
                        //This time the player gem is the same type as the gem already in there
                        else if (playerGem.GemType == gameBoard.BoardArray[playerX, playerY].GemType ||
                                    playerGem.GemType == GemType.Bomb)
                        {
                            // A same-colour gem is put in the cell below the target, which is the
                            // cell the player is in, so it joins the group before removal. Its
                            // Selected flag was set by FindTarget.
                            gameBoard.BoardArray[playerX, playerY + 1] = playerGem;

                            RemoveSelectedGems();

                            playerGem = null;
                        }
                    }
                    else if (zappingDir > 0 && playerY >= gameBoard.ArraySizeY - 1)
                    {
                        zappingDir *= -1;
                        zapping = false;
                    }
                }
                else//when the player touches the top of the board when zapping
                    zappingDir *= -1;
            }

            //Make sure the player doesnt go out of bounds
            if (playerY < 0)
            {
                playerY = 0;

            }
            else if (playerY >= gameBoard.ArraySizeY)
            {
                playerY = gameBoard.ArraySizeY - 1;
                zapping = false;

            }
        }

        /// <summary>
        /// Find the target when it finds it if player gem is null change empty it and if the gem at that position is the 
        /// same as the player gem it will add it to the position before it and match it up to the gems around it.
        /// </summary>
        protected void FindTarget()
        {
            for (int y = gameBoard.ArraySizeY - 1; y >= 0; y--)
            {
                if (y >= 0 && y < gameBoard.ArraySizeY)
                {
                    if (gameBoard.BoardArray[playerX, y] != null)
                    {
                        if (playerGem != null && playerGem.GemType == GemType.Bomb)
                        {
                            // A held bomb marks every gem on the board of the first target's
                            // colour, not just the connected group.
                            FindAllOfType(playerX, y);
                            break;

                        }
                        else if (playerGem != null && playerGem.GemType == gameBoard.BoardArray[playerX, y].GemType)
                        {
                            //Temp place the player gem up one so it can match the gem that was match on target
                            gameBoard.BoardArray[playerX, y + 1] = playerGem;
                            // FindSelectedGem reads playerGem, so playerGem must not be null here,
                            // which the surrounding check ensures.
                            FindSelectedGem(playerX, y + 1);
                            //Empt the position
                            gameBoard.BoardArray[playerX, y + 1] = null;
                            break;
                        }
                        else if (playerGem != null && playerGem.GemType != gameBoard.BoardArray[playerX, y].GemType)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is used when by the special gems to make sure the gems stay in the right order
        /// </summary>
        protected void FallUp()
        {
            for (int x = 0; x < gameBoard.ArraySizeX; x++)
            {
                for (int y = 0; y < gameBoard.ArraySizeY; y++)
                {
                    if (gameBoard.BoardArray[x, y] != null)
                    {
                        // A single pass moves each gem up at most one cell per call.
                        if (y - 1 >= 0 && gameBoard.BoardArray[x, y - 1] == null)
                        {
                            gameBoard.BoardArray[x, y - 1] = gameBoard.BoardArray[x, y];
                            gameBoard.BoardArray[x, y] = null;
                            gameBoard.BoardArray[x, y - 1].ArrayX = x;
                            gameBoard.BoardArray[x, y - 1].ArrayY = y - 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used when the player has completed a level and needs to run through a bunch of instructions like
        /// adding the overkill and resetting the board. Only want this to happend only after all the level points have 
        /// been reduced
        /// </summary>
        protected virtual void LevelUp()
        {
            levelUp = false;
            pauseTimer = 0f;

            LevelUpTimer = 0f;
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

            // This is checked after the increment, so the award is given on reaching level 15, not
            // on finishing it.
            if (level == 15)
            {
                switch (difficulty)
                {
                    case Difficulty.Beginner:
                        {
                            AddAwardment(0);
                        }
                        break;

                    case Difficulty.Intermediate:
                        {
                            AddAwardment(1);
                        } break;

                    case Difficulty.Expert:
                        {
                            AddAwardment(2);
                        } break;
                }
            }

            CheckBlobMasterAwardment();

            levelTextBox.Text = "LEVEL\n" + level;
            SoundPlayer.PlayClearSFX();
            NewGame();
            paused = false;

            scoreTextBox.Text = "SCORE\n" + score;
        }

        /// <summary>
        /// Checks to see if the player needs the blob master awardment. 
        /// </summary>
        protected void CheckBlobMasterAwardment()
        {
            // The master award needs awardments 0 to 8 all done.
            if (AwardmentComponent.AwardmentList[0].Awarded &&
                AwardmentComponent.AwardmentList[1].Awarded &&
                AwardmentComponent.AwardmentList[2].Awarded &&
                AwardmentComponent.AwardmentList[3].Awarded &&
                AwardmentComponent.AwardmentList[4].Awarded &&
                AwardmentComponent.AwardmentList[5].Awarded &&
                AwardmentComponent.AwardmentList[6].Awarded &&
                AwardmentComponent.AwardmentList[7].Awarded &&
                AwardmentComponent.AwardmentList[8].Awarded)
            {
                AddAwardment(9);
            }
        }

        /// <summary>
        /// Update the game
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {
            #region Pause Logic and Update

            if (startCountDown > 0f)
            {

                int levelCount = (int)(startCountDown / 1000);

                if (playCountSound)
                {
                    if (startCountDown <= 1000)
                        SoundPlayer.PlayGoSFX();
                    else
                        SoundPlayer.PlayCountSFX();

                    playCountSound = false;
                }

                startCountDown -= gameTime.ElapsedGameTime.Milliseconds;

                // Once the countdown crosses a whole second, the next frame plays the next beep,
                // and the go sound in the last second.
                if ((startCountDown / 1000f) < levelCount)
                    playCountSound = true;

                paused = true;
                if (startCountDown <= 0f)
                {
                    paused = false;
                    pauseTimer = 0f;
                }

            }
            //Pausing the game Logic
            if (pauseTimer > 0)
            {
                pauseTimer -= gameTime.ElapsedGameTime.Milliseconds;

                if (pauseTimer <= 0f)
                {
                    pauseTimer = 0f;
                }
            }

            //Level up logic
            if (LevelUpTimer > 0 || levelUp)
            {
                LevelUpTimer -= gameTime.ElapsedGameTime.Milliseconds;

                if (LevelUpTimer <= 0f)
                {
                    LevelUp();
                }
            }

            #endregion

            #region -Update for particles
            for (int i = 0; i < particleList.Count; i++)
            {
                particleList[i].Update(gameTime);

                // Particles are dropped once they fall past screen height 720. The index steps
                // back so the next particle is not skipped.
                if (particleList[i].Position.Y >= 720)
                {
                    particleList.RemoveAt(i);
                    i -= 1;
                }
            }
            #endregion

            if (!paused && pauseTimer <= 0f && !gameOver && LevelUpTimer <= 0f)
            {
         

                //Bomb timer
                if (bombSpawnTimer > 0f && !freeze)
                {
                    bombSpawnTimer -= gameTime.ElapsedGameTime.Milliseconds;

                    if (bombSpawnTimer <= 0f)
                        bombSpawned = false;
                }
                //Drop gems timer and how often they drop
                dropTimer += gameTime.ElapsedGameTime;

                //Update game board
                gameBoard.Update(gameTime);

                //Find the Target to zap to
                FindTarget();

                //make the player zap
                this.Zap();

                if (freeze)
                {

                    tickTimer += gameTime.ElapsedGameTime.Milliseconds;

                    //Sound for the ticking
                    if (tickTimer >= tickTimerInterval)
                    {
                        tickTimer = 0f;
                        SoundPlayer.PlayTicking();
                        // The tick speeds up by 50 ms each beat while frozen, down to a floor of
                        // 50 ms.
                        tickTimerInterval -= 50;

                        if (tickTimerInterval < 50)
                            tickTimerInterval = 50;
                    }

                    freezeTimer -= gameTime.ElapsedGameTime.Milliseconds;

                    if (freezeTimer <= 0f)
                    {
                        tickTimer = 0f;
                        tickTimerInterval = 1000f;
                        freeze = false;
                        freezeTimer = startingFreezeTimer;
                    }
                }

                // Update player position
                playerPos = new Vector2(gameBoardPos.X + (playerX * 32), gameBoardPos.Y + (playerY * 32));

                Gem.UpdateStatic(gameTime);

                if (dropTimer > TimeSpan.FromMilliseconds(dropTime) && !zapping && !freeze)
                {
                    bool first = true;
                    dropTimer = TimeSpan.Zero;
                    //Update the gems on the board moving them down
                    for (int x = 0; x < gameBoard.ArraySizeX; x++)
                    {
                        // Rows are scanned from the bottom up, so a gem moves at most one cell per
                        // drop.
                        for (int y = gameBoard.ArraySizeY - 1; y >= 0; y--)
                        {
                            //If the gem is null and there is one above it, move it down but if its one 
                            //down from the player set the game over state
                            if (y - 1 >= 0 && gameBoard.BoardArray[x, y - 1] != null &&
                                gameBoard.BoardArray[x, y] == null)
                            {
                                bool noGems = true;
                                // A gem only falls if its whole column above is solid. A gap above
                                // stops the fall, which keeps the stack connected to the top.
                                for (int y2 = y - 1; y2 >= 0; y2--)
                                {
                                    if (gameBoard.BoardArray[x, y2] == null)
                                    {
                                        noGems = false;

                                        break;
                                    }

                                }

                                if (noGems)
                                {

                                    if (first)
                                    {
                                        first = false;
                                        SoundPlayer.PlayFallSFX();
                                    }

                                    gameBoard.BoardArray[x, y - 1].Drop = false;
                                    gameBoard.BoardArray[x, y] = gameBoard.BoardArray[x, y - 1];
                                    gameBoard.BoardArray[x, y].ArrayX = x;
                                    gameBoard.BoardArray[x, y].ArrayY = y;
                                    gameBoard.BoardArray[x, y - 1] = null;

                                    // The awardment is given when a gem falls into the bottom cell
                                    // the player left less than a second ago.
                                    if (x == playerLastX && y == boardHeight - 1 && playerLastX != playerX && playerLastElapsed > 0f)
                                    {
                                        AddAwardment(13);
                                    }

                                    // A gem reaching the bottom row in the player's column while
                                    // the player is there ends the game.
                                    if (x == playerX && y == boardHeight - 1 && playerY == boardHeight - 1)
                                    {
                                        SetGameOver();
                                    }
                                }
                            }
                        }

                        //Add a new gem at the top of the board
                        AddRandGem(x, 0);
                    }
                }

                //When the player is in the holls for a certain amount of time counter
                if (playerLastElapsed >= 0f)
                {
                    playerLastElapsed -= gameTime.ElapsedGameTime.Milliseconds;

                }
            }
        }

        /// <summary>
        /// Set the game over flags. 
        /// </summary>
        protected void SetGameOver()
        {
            pauseTimer = 500f;
            gameOver = true;

            SoundPlayer.PlayGameOverSFX();
            UpdateHighscore();

           
        }

        #region Input

        /// <summary>
        /// Move the player around the board
        /// </summary>
        /// <param name="dir">Direction player is moving</param>
        protected void MovePlayer(int dir)
        {
            int newX = playerX + dir;

            // Movement wraps from one edge of the board to the other.
            if (newX < 0)
                newX = gameBoard.ArraySizeX - 1;
            else if (newX > gameBoard.ArraySizeX - 1)
                newX = 0;
            //Make sure the player isnt going out of bounds
            if (gameBoard.BoardArray[newX, gameBoard.ArraySizeY - 1] == null)
            {
                playerLastX = playerX;
                playerX = newX;

                playerLastElapsed = 1000f;

            }
        }

        /// <summary>
        /// Handle input for player
        /// </summary>
        /// <param name="keyboardState"></param>
        /// <param name="gamePadState"></param>
        public virtual void HandleInput(KeyboardState keyboardState, GamePadState gamePadState)
        {
            if (!paused && pauseTimer <= 0f)
            {
                //keyboard input for moving the player and zapping
                if (keyboardState.IsKeyDown(Keys.Left) || gamePadState.IsButtonDown(Buttons.DPadLeft) ||
                    gamePadState.ThumbSticks.Left.X < 0 || gamePadState.Triggers.Left >= .5f)
                {
                    //Make sure the button has been released, it wont keep moving
                    if (!leftPressed)
                    {
                        if (!zapping)
                        {
                            leftPressed = true;
                            MovePlayer(-1);
                        }
                    }
                }
                else
                {
                    leftPressed = false;
                }

                if (keyboardState.IsKeyDown(Keys.Right) || gamePadState.IsButtonDown(Buttons.DPadRight) ||
                    gamePadState.ThumbSticks.Left.X > 0 || gamePadState.Triggers.Right >= .5f)
                {
                    if (!rightPressed)
                    {
                        if (!zapping)
                        {
                            rightPressed = true;
                            MovePlayer(1);
                        }

                    }

                }
                else
                {
                    rightPressed = false;
                }

                if (keyboardState.IsKeyDown(Keys.Space) || gamePadState.IsButtonDown(Buttons.A))
                {
                    //Makes sure the player is not already is zapping and the key has been released since last button pressed
                    //then has to be at the bottom of the board
                    if (!zapping)
                    {
                        if (!zapPressed)
                        {
                            if (playerY == gameBoard.ArraySizeY - 1)
                            {
                                SoundPlayer.PlayZapSFX();
                                zapPressed = true;
                                zapping = true;
                            }
                        }
                    }
                }
                else
                {
                    zapPressed = false;
                }


                //Swap two gems when selecting a gem to use
                if (keyboardState.IsKeyDown(Keys.A) || gamePadState.IsButtonDown(Buttons.B))
                {
                    //Makes sure the player is not already is zapping and the key has been released since last button pressed
                    //then has to be at the bottom of the board
                    if (!zapping)
                    {
                        if (!swapPressed)
                        {
                            if (playerY == gameBoard.ArraySizeY - 1)
                            {
                                Gem temp = playerGem;

                                playerGem = playerSpareGem;
                                playerSpareGem = temp;

                                swapPressed = true;
                            }
                        }
                    }
                }
                else
                {
                    swapPressed = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Draw the game
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            //Start rendering the render target to draw the game board
            device.SetRenderTarget(renderTarget);
            device.Clear(ClearOptions.Target, Color.Coral, 0f, 0);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);


            //Draw the background
            spriteBatch.Draw(backGroundTexture, Vector2.Zero, Color.White);

            //Draw the game board
            if (freeze)
            {
                gameBoard.Draw(gameTime, spriteBatch, gameBoardPos, Color.DarkGray);
            }
            else
                gameBoard.Draw(gameTime, spriteBatch, gameBoardPos, Color.White);

            //Draw the player path
            Rectangle tempRect = new Rectangle((int)playerPos.X, (int)gameBoardPos.Y, path.Width, gameBoard.RenderTarget.Height);

            for (int i = gameBoard.ArraySizeY - 1; i >= 0; i--)
            {
                if (gameBoard.BoardArray[playerX, i] != null)
                {
                    tempRect = new Rectangle((int)playerPos.X, (int)gameBoardPos.Y + (i * path.Height), path.Width, gameBoard.RenderTarget.Height - (i * path.Height));
                    break;
                }
            }

            spriteBatch.Draw(path, tempRect, Color.White);

            //Draw the player with the player gem
            if (playerGem != null)
            {
                playerGem.Shake = true;
                playerGem.Position = playerPos;

                playerGem.Draw(gameTime, spriteBatch, Vector2.Zero, Color.White);
                playerGem.Shake = false;
            }

            //Draw the spare gem
            if (playerSpareGem != null)
            {
                playerSpareGem.Position = new Vector2(playerPos.X, (int)gameBoardPos.Y + gameBoard.RenderTarget.Height);
                playerSpareGem.Shake = false;
                playerSpareGem.Draw(gameTime, spriteBatch, Vector2.Zero, Color.White);
            }

            //Draw the player texture
            spriteBatch.Draw(playerTexture, new Vector2(playerPos.X, (int)gameBoardPos.Y + gameBoard.RenderTarget.Height), Color.White);

            //Draw the player
            spriteBatch.Draw(playerTexture, playerPos, Color.White);

            //Draw all the particles
            for (int i = 0; i < particleList.Count; i++)
            {
                particleList[i].Draw(spriteBatch);
            }

            //Draw points added text box
            for (int i = 0; i < pointsAddedTextBoxes.Count; i++)
            {
                pointsAddedTextBoxes[i].Draw(gameTime, spriteBatch);

                if (pointsAddedTextBoxes[i].Remove)
                {
                    // The index steps back after removal so the next box is not skipped.
                    pointsAddedTextBoxes.RemoveAt(i);
                    i -= 1;
                }
            }

            //Draw the text boxes
            scoreTextBox.Draw(gameTime, spriteBatch);

            if (showTime)
                timeTextBox.Draw(gameTime, spriteBatch);

            levelTextBox.Draw(gameTime, spriteBatch);
            nextLevelTextBox.Draw(gameTime, spriteBatch);
            hiScoreTextBox.Draw(gameTime, spriteBatch);
            bestChainTextBox.Draw(gameTime, spriteBatch);
            bestLevelTextBox.Draw(gameTime, spriteBatch);
            table.Draw(gameTime, spriteBatch);

            if (LevelUpTimer > 0)
                bonusTextBox.Draw(gameTime, spriteBatch);

            if (gameOver)
                gameOverTextBox.Draw(gameTime, spriteBatch);

            if (startCountDown > 0f)
            {
                if (startCountDown >= 0f && startCountDown <= 1000)
                {
                    Vector2 drawPos = new Vector2(640 - (countDownGo.Width / 2), 360 - (countDownGo.Height / 2));
                    spriteBatch.Draw(countDownGo, drawPos, Color.White);
                }
                else if (startCountDown > 1000 && startCountDown <= 2000)
                {
                    Vector2 drawPos = new Vector2(640 - (countDownOne.Width / 2), 360 - (countDownOne.Height / 2));
                    spriteBatch.Draw(countDownOne, drawPos, Color.White);
                }
                else if (startCountDown > 2000 && startCountDown <= 3000)
                {
                    Vector2 drawPos = new Vector2(640 - (countDownTwo.Width / 2), 360 - (countDownTwo.Height / 2));
                    spriteBatch.Draw(countDownTwo, drawPos, Color.White);
                }
                else if (startCountDown > 3000 && startCountDown <= 4000)
                {
                    Vector2 drawPos = new Vector2(640 - (countDownThree.Width / 2), 360 - (countDownThree.Height / 2));
                    spriteBatch.Draw(countDownThree, drawPos, Color.White);
                }
            }

            spriteBatch.End();

            //Set the render target back
            device.SetRenderTarget(null);
        }

        /// <summary>
        /// Will add an awardment to the player
        /// </summary>
        /// <param name="id">The awardments id</param>
        protected void AddAwardment(int id)
        {
            SignedInGamer mainPlayer = Gamer.SignedInGamers[LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One)];

            if (!Guide.IsTrialMode)
            {
                if (mainPlayer != null)
                {
                    // Awardments are only given outside trial mode and when player one is signed
                    // in.
                    Awards.NeedsSaving = true;
                    AwardmentComponent.AwardAwardment(id);
                }
            }
        }

    }
}
