/*
 * Holds a library list plus the ID of the active library; the browser's Refresh matches that ID
 * against each entry.
 */
namespace AlroVel.SmartBrowser.Models.BrowserSettings
{
    public class BrowserLibrariesConfiguration
    {
        public List<LibraryLocation> AvailableLibraries { get; set; } = new List<LibraryLocation>();
        public string ActiveLibraryID { get; set; }
    }
}
