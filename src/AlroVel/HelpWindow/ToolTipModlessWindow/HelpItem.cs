namespace AlroVel.HelpWindow.ToolTipModlessWindow
{
    /// <summary>
    /// One entry of the help tool tip window: a title and its text.
    /// </summary>
    public class HelpItem
    {
        public string? Title { get; set; }
        public string? Text { get; set; }
    }
}
