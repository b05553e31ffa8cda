/*
 * Keeps an ordered stack of screens, with the last added on top, and drives their content loading,
 * updating, input and drawing. Update walks a copy of the stack from top to bottom, so screens may
 * add or remove screens mid-frame. The first active screen gets input, and any non-popup marks the
 * screens below it as covered. Draw runs bottom to top, so upper screens paint last. When player
 * one signs in or out during a game, the stack is reset to a background and press-start screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Zap
{
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// Ordered bottom to top; the last element is the topmost screen.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Scratch copy refilled on each Update, so the stack can change while screens are being
        /// updated.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        SpriteBatch spriteBatch;
        
        SpriteFont font;
        Texture2D blankTexture;
        Texture2D debugSafeZone;

        bool ingame;
        SignedInGamer gamer;

        /// <summary>
        /// Set after base.Initialize, which runs LoadContent for screens already added. Screens
        /// added later load their own content in AddScreen.
        /// </summary>
        bool isInitialized;

        bool traceEnabled;
        
#region Properties
        public bool InGame
        {
            get { return ingame; }
            set { ingame = value; }
        }

        public SignedInGamer SignedInGamer
        {
            get { return gamer; }
            set { gamer = value; }
        }

        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        public SpriteFont Font
        {
            get { return font; }
        }

        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }
#endregion

        public ScreenManager (Game game) : base(game)
        {
            // No gestures are enabled until a screen is added and sets its own.
            TouchPanel.EnabledGestures = GestureType.None; 
        }

        public override void Initialize()
        {
            base.Initialize();
            isInitialized = true;
        }

        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // Acts only when no gamer is stored, a game is in progress, and the player is the one
            // mapped to logical player one. It then unloads and removes every screen and pushes
            // the background and press-start screens, in that order, so press-start is on top.
            if (gamer == null && ingame && e.Gamer.PlayerIndex == LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One))
            {
                SoundPlayer.StopMusic();
                PressStartScreen startScreen = new PressStartScreen();
                BackgroundScreen bgScreen = new BackgroundScreen();
                // GetScreens returns an array copy, so removing screens inside this loop does not
                // disturb the iteration.
                foreach (GameScreen g in GetScreens())
                {
                    RemoveScreen(g);
                }
                AddScreen(bgScreen, null);
                AddScreen(startScreen, null);
            }
        }

        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Same reset as on sign-in, but without the check for a stored gamer.
            if (ingame && e.Gamer.PlayerIndex == LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One))
            {
                SoundPlayer.StopMusic();
                PressStartScreen startScreen = new PressStartScreen();
                BackgroundScreen bgScreen = new BackgroundScreen();
                foreach (GameScreen g in GetScreens())
                {
                    RemoveScreen(g);
                }
                AddScreen(bgScreen, null);
                AddScreen(startScreen, null);
            }
        }

        protected override void LoadContent()
        {
            ContentManager content = Game.Content;
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("menufont");
            blankTexture = content.Load<Texture2D>("blank");
			debugSafeZone = content.Load<Texture2D>("SafeZone");


            // Tell each of the screens to load their content
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content
            foreach (GameScreen s in screens)
            {
                s.UnloadContent();
            }
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();

            screensToUpdate.Clear();

            foreach(GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // When the game window is inactive this starts true, so no screen receives input this
            // frame.
            bool otherScreenHasFocus = !Game.IsActive;

            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pull the last screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Screens transitioning off or hidden are still updated, but they neither take
                // input nor cover the screens below.
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // Only one screen per frame gets input: the topmost one that is active or
                        // transitioning on.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            SoundPlayer.Update();

            if (traceEnabled)
                TraceScreens();
        }

        private void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);
        }

        public override void Draw(GameTime gameTime)
        {
            try
            {
                foreach (GameScreen screen in screens)
                {
                    // Draws from bottom to top, skipping hidden screens and null slots.
                    if (screen == null || screen.ScreenState == ScreenState.Hidden)
                        continue;

                    screen.Draw(gameTime);
                }
            }
            catch (InvalidCastException)
            {
            }
        }

        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                // Before initialization, content is loaded later by the loop in LoadContent
                // instead, so each screen loads once.
                screen.LoadContent();
            }

            screens.Add(screen);

            // Touch gestures follow the newest screen.
            TouchPanel.EnabledGestures = screen.EnabledGestures;
        }

        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also drops the screen from this frame's pending list, so a screen removed during
            // Update is not updated afterwards.
            screensToUpdate.Remove(screen);

            // if there is a screen still in the manager, update TouchPanel
            // to respond to gestures that screen is interested in.
            if (screens.Count > 0)
            {
                // Gestures switch to the new top screen. With no screens left, they stay as they
                // were.
                TouchPanel.EnabledGestures = screens[screens.Count - 1].EnabledGestures;
            }
        }

        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        public void FadeBackBufferToBlack(float alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            // Uses its own Begin and End, so it must be called while the shared batch is not
            // already begun. Alpha 0 leaves the frame unchanged and alpha 1 covers it with black.
            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             Color.Black * alpha);

            spriteBatch.End();
        }
    }
}
