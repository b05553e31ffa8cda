namespace Zap.UI
{
    /// <summary>
    /// Horizontal placement of each line of text inside a Textbox.
    /// </summary>
    public enum Alignment
    {
        Left,
        Center,
        Right
    }
}
