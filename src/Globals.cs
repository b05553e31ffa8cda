/*
 * Shared static state for saving and buying. An extension method tells whether the gamer signed in
 * at a player index may buy content. The Global class holds the save devices and the container and
 * file names used when writing data such as the options file.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using EasyStorage;

namespace Zap
{
    public static class PlayerIndexExtensions
    {
        /// <summary>
        /// Returns false when no gamer is signed in at that index or the gamer is not signed in to
        /// Live. Otherwise it returns the profile's AllowPurchaseContent privilege.
        /// </summary>
        public static bool CanBuyGame(this PlayerIndex player)
        {
            SignedInGamer sag = Gamer.SignedInGamers[player];

            if (sag == null)
                return false;

            if (!sag.IsSignedInToLive)
                return false;

            return sag.Privileges.AllowPurchaseContent;
        }
    }

    public class Global
    {
        /// <summary>
        /// Save devices shared by all screens. OptionsMenuScreen skips saving when PlayerSaveDevice
        /// is null or not ready.
        /// </summary>
        public static IAsyncSaveDevice SharedSaveDevice;
        public static IAsyncSaveDevice PlayerSaveDevice;

        /// <summary>
        /// Names are used exactly as written as file names inside containerName, so changing one,
        /// including any trailing space, makes saves go to a different file.
        /// </summary>
        public static string fileName_options = "Blobs_Options";
        public static string fileName_stats_one_beginner = "Blobs_stats_one_beginner ";
        public static string fileName_stats_two_beginner = "Blobs_stats_two_beginner ";
        public static string fileName_stats_three_beginner = "Blobs_stats_three_beginner ";
        public static string fileName_stats_one_intermediate = "Blobs_stats_one_intermediate";
        public static string fileName_stats_two_intermediate = "Blobs_stats_two_intermediate";
        public static string fileName_stats_three_intermediate = "Blobs_stats_three_intermediate";
        public static string fileName_stats_one_expert = "Blobs_stats_one_expert";
        public static string fileName_stats_two_expert = "Blobs_stats_two_expert";
        public static string fileName_stats_three_expert = "Blobs_stats_three_expert";
        public static string fileName_game = "Blobs_Game";
        /// <summary>
        /// Stats and leaderboard files come in nine variants each: one, two or three, crossed with
        /// beginner, intermediate and expert.
        /// </summary>
        public static string fileName_leaderboard_one_beginner = "Blobs_leaderboard_one_beginner";
        public static string fileName_leaderboard_two_beginner = "Blobs_leaderboard_two_beginner";
        public static string fileName_leaderboard_three_beginner = "Blobs_leaderboard_three_beginner";
        public static string fileName_leaderboard_one_intermediate = "Blobs_leaderboard_one_intermediate";
        public static string fileName_leaderboard_two_intermediate = "Blobs_leaderboard_two_intermediate";
        public static string fileName_leaderboard_three_intermediate = "Blobs_leaderboard_three_intermediate";
        public static string fileName_leaderboard_one_expert = "Blobs_leaderboard_one_expert";
        public static string fileName_leaderboard_two_expert = "Blobs_leaderboard_two_expert";
        public static string fileName_leaderboard_three_expert = "Blobs_leaderboard_three_expert";
        public static string fileName_awards = "Blobs_Awards";
        public static string containerName = "Blobs Save";
    }
}
