namespace Zap.GamePlay
{
    /// <summary>
    /// How hard a game is; picks the drop speed, the gem colours and the save files.
    /// </summary>
    public enum Difficulty
    {
        Beginner,
        Intermediate,
        Expert
    }
}
