namespace Zap.GamePlay
{
    /// <summary>
    /// The game modes: One is Arcade, Two is Survival and Three is Time Attack.
    /// </summary>
    public enum Mode
    {
        One,
        Two,
        Three
    }
}
