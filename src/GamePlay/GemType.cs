namespace Zap.GamePlay
{
    /// <summary>
    /// The kinds of gem on the board. None marks no gem or no selected colour.
    /// </summary>
    public enum GemType
    {
        None,
        Red,
        Green,
        Blue,
        Yellow,
        Bomb,
        Time
    }
}
