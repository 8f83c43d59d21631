namespace AlroVel.SmartBrowser.Models
{
    /// <summary>
    /// The editions the add-in starts in.
    /// </summary>
    public enum SmartBrowserType
    {
        FamilyBrowserClassicRevit,
        FamilyBrowserClassicRunTime,
        FamilyBrowserMUI,
        PelvitiaCloud
    }
}
