/*
 * Static audio hub for the game. init loads every effect and both songs and sets the starting
 * volumes. Each Play effect method fires a one-shot sound when sfxOn is set, while music changes
 * are only requested. PlayMusic and PlayMenuMusic stop the player, record the wanted song and set
 * CheckIfPlaying. Update, called repeatedly, then starts that song once the player is stopped and
 * the game has control of playback. init must run before the other members, since the effect and
 * song fields stay null until then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Zap
{
    public class SoundPlayer
    {
        /// <summary>
        /// SFX
        /// </summary>
        public static SoundEffect fallSFX;
        public static SoundEffect clearSFX;
        public static SoundEffect levelUpSFX;
        public static SoundEffect gameOverSFX;
        public static SoundEffect zapSFX;
        public static SoundEffect countSFX;
        public static SoundEffect goSFX;
        public static SoundEffect tickingSFX;
        public static SoundEffect panicSFX;
        public static SoundEffect powerSFX;

        /// <summary>
        /// Music
        /// </summary>
        public static Song music;
        public static Song menuMusic;

        /// <summary>
        /// Set while a song start is pending; Update clears it after calling MediaPlayer.Play.
        /// </summary>
        public static bool CheckIfPlaying = false;
        /// <summary>
        /// musicOn gates only new music requests; turning it off does not stop a song that is
        /// already playing.
        /// </summary>
        public static bool musicOn = true;
        public static bool sfxOn = true;

        /// <summary>
        /// The song Update will start. It begins as menuMusic and is switched by the two play
        /// requests.
        /// </summary>
        private static Song currentMusic;

        public static void init(ContentManager content)
        {
            fallSFX = content.Load<SoundEffect>("Sounds//UI_Misc02");
            clearSFX = content.Load<SoundEffect>("Sounds//fs_general_dirt_01");
            levelUpSFX = content.Load<SoundEffect>("Sounds//Whoosh0");
            zapSFX = content.Load<SoundEffect>("Sounds//UI_Misc07");
            // Loads the same asset as fallSFX, so both effects sound alike.
            gameOverSFX = content.Load<SoundEffect>("Sounds//UI_Misc02");
            countSFX = content.Load<SoundEffect>("Sounds//UIerror4");
            goSFX = content.Load<SoundEffect>("Sounds//UI_Misc22");
            tickingSFX = content.Load<SoundEffect>("Sounds//ticking");
            panicSFX = content.Load<SoundEffect>("Sounds//ScrollE");
            powerSFX = content.Load<SoundEffect>("Sounds//Power_Up");

            music = content.Load<Song>("Sounds//Itty Bitty 8 Bit");
            menuMusic = content.Load<Song>("Sounds//Presenterator");
            SoundEffect.MasterVolume = 1.0f;
            // Music starts at half volume and effects at full; Default restores these same two
            // values.
            MediaPlayer.Volume = 0.5f;
            // Repeating keeps the started song looping, so Update only has to start it once per
            // request.
            MediaPlayer.IsRepeating = true;

            currentMusic = menuMusic;

        }

        public static void Default()
        {
            SoundEffect.MasterVolume = 1.0f;
            MediaPlayer.Volume = 0.5f;
        }


        /// <summary>
        /// Stops current playback and queues the in-game song, which is heard only after the next
        /// Update sees the player stopped. With musicOn false the call does nothing and any current
        /// song keeps playing.
        /// </summary>
        public static void PlayMusic()
        {
            if (musicOn)
            {

                MediaPlayer.Stop();
                CheckIfPlaying = true;
                currentMusic = music;
            }
        }


        /// <summary>
        /// Stops playback without clearing CheckIfPlaying, so a request that is still pending is
        /// started again by the next Update.
        /// </summary>
        public static void StopMusic()
        {
            MediaPlayer.Stop();
        }


        public static void PlayMenuMusic()
        {
            if (musicOn)
            {

                MediaPlayer.Stop();
                CheckIfPlaying = true;
                currentMusic = menuMusic;
            }
        }


        public static void StopMenuMusic()
        {
            MediaPlayer.Stop();
        }


       

        public static void PlayZapSFX()
        {
            if (sfxOn)
            {
                zapSFX.Play();
            }
        }

        public static void PlayPowerSFX()
        {
            if (sfxOn)
            {
                powerSFX.Play();
            }
        }

        public static void PlayTicking()
        {
            if (sfxOn)
            {
                tickingSFX.Play();
            }
        }


        public static void PlayPanic()
        {
            if (sfxOn)
            {
                panicSFX.Play();
            }
        }


        public static void PlayCountSFX()
        {
            if (sfxOn)
            {
                countSFX.Play();
            }
        }


        public static void PlayGoSFX()
        {
            if (sfxOn)
            {
                goSFX.Play();
            }
        }


        public static void PlayGameOverSFX()
        {
            if (sfxOn)
            {
                gameOverSFX.Play();
            }
        }


        /// <summary>
        /// Plays levelUpSFX, the same effect as PlayLevelUpSFX.
        /// </summary>
        public static void PlayButtonClickSFX()
        {
            if (sfxOn)
            {
                levelUpSFX.Play();

            }
        }


        public static void PlayLevelUpSFX()
        {
            if (sfxOn)
            {
                levelUpSFX.Play();

            }
        }


        public static void PlayFallSFX()
        {
            if (sfxOn)
            {
                fallSFX.Play();
            }
        }


        public static void PlayClearSFX()
        {
            if (sfxOn)
            {
                clearSFX.Play();
            }
        }


        public static void Update()
        {
            // Starts the queued song only when nothing is playing and the game owns the media
            // player. Play is called once, and then the flag is cleared.
            if ((MediaPlayer.State == MediaState.Stopped) && MediaPlayer.GameHasControl && CheckIfPlaying)
            {
               
                if (currentMusic != null)
                {
                    MediaPlayer.Play(currentMusic);
                    CheckIfPlaying = false;
                }
            }
            else if (MediaPlayer.GameHasControl == false && musicOn)
            {
                // While the user's own music has control, the flag is held so the game's song
                // resumes once control returns and playback stops, unless music is switched off.
                CheckIfPlaying = true;
            }
          

        }
    }
}
