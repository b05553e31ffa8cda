using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using EasyStorage;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace Zap
{
    /// <summary>
    /// Options menu that steps the effect and music volumes and saves both when the menu is left.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        #region menu entries

        MenuEntry sfxVolume;
        MenuEntry musicVolume;

        #endregion

        #region Initialization

        public OptionsMenuScreen()
            : base("")
        {
            // The title is empty, so the entries start lower than the base default of 175.
            StartingPosY = 240;

            // Create our menu entries.
            sfxVolume = new MenuEntry(string.Empty);
            musicVolume = new MenuEntry(string.Empty);
            // Must run after both entries are constructed, because it writes their Text.
            SetMenuEntryText();

            MenuEntry back = new MenuEntry("Back");

            // Hook up menu event handlers.
            sfxVolume.Selected += SfxVolumeSelected;
            musicVolume.Selected += MusicVolumeSelected;
            // Back goes through the overridden OnCancel, so it saves exactly as cancelling does.
            back.Selected += OnCancel;
           
            // Add entries to the menu.
            MenuEntries.Add(sfxVolume);
            MenuEntries.Add(musicVolume);
            MenuEntries.Add(back);
        }


        /// <summary>
        /// Fills in the latest values for the options screen menu text.
        /// </summary>
        void SetMenuEntryText()
        {
            // The "#.#" format renders zero as an empty string, so zero is written out explicitly.
            // A volume of 0.5 shows as "5".
            if (SoundEffect.MasterVolume  > 0)
            {
                sfxVolume.Text = "SFX volume: " + (SoundEffect.MasterVolume * 10).ToString("#.#");
            }
            else
            {
                sfxVolume.Text = "SFX volume: 0";
            }

            if (MediaPlayer.Volume  > 0)
            {
                musicVolume.Text = "Music volume: " + (MediaPlayer.Volume * 10).ToString("#.#");
            }
            else
            {
                musicVolume.Text = "Music volume: 0";
            }
         
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the SFX Sound menu entry is selected.
        /// </summary>
        void SfxVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            // Steps through 0, 0.1, up to 1, then wraps to 0. Any step that would reach 1 is set
            // to exactly 1.0, so accumulated float error in the 0.1 steps never produces a value
            // above 1.
            if (SoundEffect.MasterVolume >= 1)
            {
                SoundEffect.MasterVolume = 0;
            }
            else if (SoundEffect.MasterVolume + 0.1f >= 1)
            {
                SoundEffect.MasterVolume = 1.0f;
            }
            else
            {
                SoundEffect.MasterVolume += 0.1f;
            }

            SetMenuEntryText();
        }

        /// <summary>
        /// Event handler for when the Music Sound menu entry is selected.
        /// </summary>
        void MusicVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            // Steps by 0.1 from the 0.5 set in SoundPlayer.init: 0.5, 0.6 and so on up to 1, then
            // back to 0.
            if (MediaPlayer.Volume >= 1)
            {
                MediaPlayer.Volume = 0;
            }
            else
            {
                MediaPlayer.Volume += 0.1f;
            }

            SetMenuEntryText();
        }


        #endregion

        void Save()
        {
            // Only the gamer in logical slot One is checked. Nothing is saved when no gamer is
            // signed in there or no player save device exists.
            SignedInGamer gamer = Gamer.SignedInGamers[LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One)];

            // verify the gamer is not null & the player save device is not null
            if (gamer != null && Global.PlayerSaveDevice != null)
            {
                SaveOptions();
            }

        }


          void SaveOptions()
        {
            // If the device is not ready, this change is not written.
            if (Global.PlayerSaveDevice.IsReady)
            {
                // save the file to local storage in async
                Global.PlayerSaveDevice.SaveAsync(
                    Global.containerName,
                     Global.fileName_options,
                    delegate(Stream stream)
                    {
                        // Disposing the writer also closes the stream. The file holds two lines,
                        // the effect volume then the music volume, and any reader must use that
                        // order.
                        using (StreamWriter writer = new StreamWriter(stream))
                        {

                            //Save values
                            writer.WriteLine(SoundEffect.MasterVolume);
                            writer.WriteLine(MediaPlayer.Volume);
                           
                        }
                    });
            }
        }



        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Saving happens before the base class starts leaving the screen.
            Save();
            base.OnCancel(playerIndex);
        }

    }
}
