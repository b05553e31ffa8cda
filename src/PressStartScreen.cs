/*
 * Title screen that waits for Start or Space, binds the player who pressed it, and walks through
 * save device selection before loading the main menu. One invisible menu entry turns selection
 * into StartMenuEntrySelected, which picks the player index and calls PromptMe; PromptMe asks for
 * a per-player device only when that player is signed in, then FindShared asks for a shared
 * device, and only the shared device's selection handler moves on to the menu. The static device
 * fields outlive the screen, so the next start removes the earlier components from the game before
 * adding new ones. Draw shows a doubled title and a pulsing prompt image.
 */
using System;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Awardment;

namespace Zap
{
    class PressStartScreen : MenuScreen
    {

        // Kept across start screens, so that a new start can drop the devices of the one before.
        static IAsyncSaveDevice sharedSaveDevice;
        static IAsyncSaveDevice playerSaveDevice;

        /// <summary>
        /// Set in StartMenuEntrySelected and read by PromptMe.
        /// </summary>
        PlayerIndex playerIndex;
        Texture2D texture;
        Texture2D titleTexture;
        ContentManager content;

        public PressStartScreen()
            : base("")
        {
            MenuEntry entry = new MenuEntry("");
            // The entry has empty text and no selection images; only the textures in Draw are
            // visible.
            entry.DrawSelectionImages = false;
            entry.Selected += StartMenuEntrySelected;
            MenuEntries.Add(entry);
            // Cleared so that, when the next player is not signed in, no player device from an
            // earlier start stays in Global.
            Global.PlayerSaveDevice = null;
        }

        public override void LoadContent()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            // Award state is reset and marked as not needing a save each time this screen loads.
            Awards.ResetAwardments();
            Awards.NeedsSaving = false;

            SoundPlayer.Default();
            texture = content.Load<Texture2D>("Press_start_image");
            titleTexture = content.Load<Texture2D>("Title");
            base.LoadContent();
            ScreenManager.Game.ResetElapsedTime();

            // Set back to true only in the shared device's selection handler.
            ScreenManager.InGame = false;
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus,
                                                       coveredByOtherScreen);
        }

        private void StartMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // this just uses the first player who pressed start
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                // The keyboard is not read per player, so while Space is down the loop takes
                // PlayerIndex.One whichever pad pressed Start.
                if(GamePad.GetState(i).Buttons.Start != ButtonState.Pressed && !Keyboard.GetState().IsKeyDown(Keys.Space))
                    continue;

                // FindShared reads this mapping back to find the signed-in gamer and the
                // controlling player for the menu.
                LogicalGamer.SetPlayerIndex(LogicalGamerIndex.One, i);
                playerIndex = i;
                PromptMe();
                break;
            }
        }

        private void PromptMe()
        {
            // Drops the previous start's devices; a field that is still null just removes nothing.
            ScreenManager.Game.Components.Remove(playerSaveDevice as IGameComponent);
            ScreenManager.Game.Components.Remove(sharedSaveDevice as IGameComponent);
            // Null when no profile is signed in on that index, in which case only the shared
            // device is asked for.
            SignedInGamer inGamer = Gamer.SignedInGamers[playerIndex];
            if (inGamer != null)
            {
                EasyStorageSettings.SetSupportedLanguages(Language.English);
                PlayerSaveDevice newDevice = new PlayerSaveDevice(playerIndex);
                ScreenManager.Game.Components.Add(newDevice);
                playerSaveDevice = newDevice;
                // Canceling the selector or losing the device is answered with Force, the
                // re-prompt the comment below relies on.
                newDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
                newDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;
                newDevice.PromptForDevice();
                // Subscribed after PromptForDevice, so this relies on the selection finishing on a
                // later component update rather than inside that call. It runs once: a forced
                // re-prompt after a disconnect selects the device again.
                EventHandler playerSelected = null;
                // The sender is stored as the player device before FindShared starts, so the
                // shared prompt always follows a chosen player device.
                playerSelected = (s, e) =>
                {
                    newDevice.DeviceSelected -= playerSelected;
                    Global.PlayerSaveDevice = (SaveDevice)s;
                    FindShared();
                };
                newDevice.DeviceSelected += playerSelected;
            }
            else
            {
                // Not signed in: Global.PlayerSaveDevice stays null, as the constructor left it.
                FindShared();
            }
        }

        private void FindShared()
        {
            SharedSaveDevice newShared = new SharedSaveDevice();
            ScreenManager.Game.Components.Add(newShared);
            // Kept statically so the next PromptMe removes this component.
            sharedSaveDevice = newShared;

            newShared.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            newShared.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;

            newShared.PromptForDevice();
            // Runs once, like the player device's handler.
            EventHandler sharedSelected = null;
            sharedSelected = (s, e) =>
            {
                newShared.DeviceSelected -= sharedSelected;
                Global.SharedSaveDevice = (SaveDevice)s;
                SoundPlayer.sfxOn = true;
                SoundPlayer.musicOn = true;
                // Looks up the gamer for logical gamer One, which is null when that player is not
                // signed in.
                ScreenManager.SignedInGamer = Gamer.SignedInGamers[LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One)];
                ScreenManager.InGame = true;
                LoadingScreen.Load(ScreenManager, false, LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One), new MenuBackgroundScreen(), new MainMenuScreen());
            };
            newShared.DeviceSelected += sharedSelected;
        }
        public override void Draw(GameTime gameTime)
        {
            double time = gameTime.TotalGameTime.TotalSeconds;
            // Sin keeps pulsate between 0 and 2, so scale swings between 1.0 and 1.1, one cycle
            // about every 1.05 seconds.
            float pulsate = (float)Math.Sin(time * 6) + 1;
            float scale = 1 + pulsate * 0.05f;
            Vector2 center = new Vector2(texture.Width / 2, texture.Height / 2);

            ScreenManager.SpriteBatch.Begin();
            
            // Example: a title 300 wide becomes 600 wide, so X = 640 - 300 = 340, centring it on x
            // 640 with its top at y 82.
            Rectangle titleRect = new Rectangle(0, 0, titleTexture.Width*2, titleTexture.Height*2);
            titleRect.X = 640  - titleRect.Width/2;
            titleRect.Y = 82;
            ScreenManager.SpriteBatch.Draw(titleTexture,titleRect , Color.White);

            float screenX = (ScreenManager.GraphicsDevice.Viewport.Width/2);
            // The image's centre is its origin, so this point is where its centre lands; for a
            // texture 60 high that is y 623 - 60 - 20 = 543.
            ScreenManager.SpriteBatch.Draw(texture, new Vector2(screenX,
                                                                623-texture.Height - 20),
                                           null,
                                           Color.White, 0,
                                           center, scale, SpriteEffects.None, 0);
            ScreenManager.SpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
