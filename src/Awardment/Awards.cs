using System;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Zap;

namespace Awardment
{
    /// <summary>
    /// The game's awards, by the ids the game modes give them, and their saving to the player
    /// save device.
    /// </summary>
    public static class Awards
    {
        /// <summary>
        /// Set when an award is given and cleared once the awards are saved.
        /// </summary>
        public static bool NeedsSaving;

        /// <summary>
        /// Fills AwardmentComponent.AwardmentList; the index of each award is its id.
        /// </summary>
        public static void SetUpAwardments(ContentManager content)
        {
            AwardmentComponent.AwardmentList = new Awardment[]
            {
                new Awardment("Arcade Beginner", "Reach level 15 in Arcade on Beginner", null),
                new Awardment("Arcade Intermediate", "Reach level 15 in Arcade on Intermediate", null),
                new Awardment("Arcade Expert", "Reach level 15 in Arcade on Expert", null),
                new Awardment("Survival Beginner", "Reach level 15 in Survival on Beginner", null),
                new Awardment("Survival Intermediate", "Reach level 15 in Survival on Intermediate", null),
                new Awardment("Survival Expert", "Reach level 15 in Survival on Expert", null),
                new Awardment("Time Attack Beginner", "Reach level 15 in Time Attack on Beginner", null),
                new Awardment("Time Attack Intermediate", "Reach level 15 in Time Attack on Intermediate", null),
                new Awardment("Time Attack Expert", "Reach level 15 in Time Attack on Expert", null),
                new Awardment("Gem Master", "Earn all nine level 15 trophies", null),
                new Awardment("Chain of 10", "Clear a chain of 10 gems", null),
                new Awardment("Chain of 15", "Clear a chain of 15 gems", null),
                new Awardment("Chain of 20", "Clear a chain of 20 gems", null),
                new Awardment("Close Call", "A gem falls where you stood less than a second ago", null),
                new Awardment("Last Second", "Finish a Time Attack level with a second or less left", null),
            };
        }

        /// <summary>
        /// The SaveEvent handler: writes every Awarded flag when the player save device is ready.
        /// </summary>
        public static void SaveAwardments(object sender, EventArgs e)
        {
            if (Global.PlayerSaveDevice == null || !Global.PlayerSaveDevice.IsReady)
                return;

            Global.PlayerSaveDevice.SaveAsync(Global.containerName, Global.fileName_awards, delegate(Stream stream)
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    foreach (Awardment awardment in AwardmentComponent.AwardmentList)
                        writer.WriteLine(awardment.Awarded);
                }
            });
            NeedsSaving = false;
        }

        /// <summary>
        /// Reads back the flags SaveAwardments wrote, in award order.
        /// </summary>
        public static void LoadAwardments()
        {
            if (Global.PlayerSaveDevice == null || !Global.PlayerSaveDevice.IsReady ||
                !Global.PlayerSaveDevice.FileExists(Global.containerName, Global.fileName_awards))
                return;

            Global.PlayerSaveDevice.Load(Global.containerName, Global.fileName_awards, delegate(Stream stream)
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    foreach (Awardment awardment in AwardmentComponent.AwardmentList)
                        awardment.Awarded = bool.Parse(reader.ReadLine());
                }
            });
        }

        /// <summary>
        /// Clears every award; before the list is set up there is nothing to clear.
        /// </summary>
        public static void ResetAwardments()
        {
            if (AwardmentComponent.AwardmentList == null)
                return;

            foreach (Awardment awardment in AwardmentComponent.AwardmentList)
                awardment.Awarded = false;
        }
    }
}
