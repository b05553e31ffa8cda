/*
 * Provides an in-game options menu with two volume entries and Back. Each selection steps its
 * volume by 0.1 and wraps from 1 back to 0, and the labels show volume × 10. Leaving the menu
 * saves both volumes to the options file when player one is signed in and the save device is
 * ready. They are written in the same line order MainMenuScreen.Load reads back.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;


namespace Zap
{
    class PauseOptionsMenuScreen : MenuScreen
    {
        #region Fields

        MenuEntry sfxVolume;
        MenuEntry musicVolume;

        #endregion

        #region Initialization

        public PauseOptionsMenuScreen()
            : base("Options")
        {
            // Create our menu entries.
            sfxVolume = new MenuEntry(string.Empty);
            musicVolume = new MenuEntry(string.Empty);

            // Labels must be filled in before the entries are shown, since they are created with
            // empty text.
            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry("Back");

            // Hook up menu event handlers.
            sfxVolume.Selected += SfxVolumeSelected;
            musicVolume.Selected += MusicVolumeSelected;
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(sfxVolume);
            MenuEntries.Add(musicVolume);
            MenuEntries.Add(backMenuEntry);
        }

        void SetMenuEntryText()
        {
            if (SoundEffect.MasterVolume > 0f)
            {
                // The volume is shown times ten with "#.#": 0.5 reads "5" and 0.75 reads "7.5".
                // Zero needs its own branch because "#.#" prints nothing for 0.
                sfxVolume.Text = "SFX volume: " + (SoundEffect.MasterVolume * 10).ToString("#.#");
            }
            else
            {
                sfxVolume.Text = "SFX volume: 0";
            }

            if (MediaPlayer.Volume > 0f)
            {
                musicVolume.Text = "Music volume: " + (MediaPlayer.Volume * 10).ToString("#.#");
            }
            else
            {
                musicVolume.Text = "Music volume: 0";
            }
        }

        #endregion

        void SfxVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            if (SoundEffect.MasterVolume >= 1.0f)
                SoundEffect.MasterVolume = 0f;
            else
            {
                // Snapping to exactly 1.0 means the next press hits the >= 1.0 check and wraps to
                // 0, whatever float drift the 0.1 steps picked up.
                if(SoundEffect.MasterVolume + 0.1f >= 1f)
                    SoundEffect.MasterVolume = 1.0f;
                else
                    SoundEffect.MasterVolume += 0.1f;
            }
            SetMenuEntryText();
        }

        void MusicVolumeSelected(object sender, PlayerIndexEventArgs e)
        {
            // A press at or above full volume wraps music back to 0.
            if (MediaPlayer.Volume >= 1.0f)
            {
                MediaPlayer.Volume = 0f;
            }
            else
            {
                MediaPlayer.Volume += 0.1f;
            }
            SetMenuEntryText();
        }

        private void Save()
        {
            SignedInGamer gamer = Gamer.SignedInGamers[LogicalGamer.GetPlayerIndex(LogicalGamerIndex.One)];

            if (gamer != null && Global.PlayerSaveDevice != null)
            {
                SaveOptions();
            }
        }

        private void SaveOptions()
        {
            if (Global.PlayerSaveDevice.IsReady)
            {
                // Writes SFX volume then music volume, one per line; changing this order would
                // break the parsing in MainMenuScreen.Load.
                Global.PlayerSaveDevice.SaveAsync(Global.containerName, Global.fileName_options, stream =>
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.WriteLine(SoundEffect.MasterVolume);
                        writer.WriteLine(MediaPlayer.Volume);
                    }
                });
            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Saving comes before the base cancel, so the volumes are written as the menu closes.
            Save();
            base.OnCancel(playerIndex);
        }
    }
}
