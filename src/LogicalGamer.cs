using Microsoft.Xna.Framework;

namespace Zap
{
    /// <summary>
    /// Represents the players, each with their own index
    /// </summary>
    public enum LogicalGamerIndex
    {
        One = 0,
        PlayerTwo = 1,
        PlayerThree = 2,
        PlayerFour = 3
    }

    /// <summary>
    /// Maps each logical gamer to the player index of a controller.
    /// Also in general helps with code readability
    /// </summary>
    public static class LogicalGamer
    {
        /// <summary>
        /// Starts as the identity mapping. The array is static, so changes apply game-wide.
        /// </summary>
        static readonly PlayerIndex[] playerIndices = new PlayerIndex[]
        {
            PlayerIndex.One,
            PlayerIndex.Two,
            PlayerIndex.Three,
            PlayerIndex.Four
        };

        public static PlayerIndex GetPlayerIndex(LogicalGamerIndex index)
        {
            return playerIndices[(int) index];
        }

        public static void SetPlayerIndex(LogicalGamerIndex gamerIndex, PlayerIndex playerIndex)
        {
            // There is no duplicate check, so two logical gamers can share a controller. A value
            // outside 0 to 3 throws IndexOutOfRangeException.
            playerIndices[(int) gamerIndex] = playerIndex;    
        }
    }
}
