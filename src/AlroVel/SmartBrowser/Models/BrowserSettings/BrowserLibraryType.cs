/*
 * Source of the library list; Company makes the browser open the simple options window.
 */
namespace AlroVel.SmartBrowser.Models.BrowserSettings
{
    public enum BrowserLibraryType
    {
        Local,
        Company
    }
}
