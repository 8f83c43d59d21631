using AlroVel.SmartBrowser.Models.BrowserSettings;

namespace AlroVel.SmartBrowser.DAL.BrowserSettingsRepository
{
    /// <summary>
    /// Supplies the libraries the browser can use and records the active one.
    /// </summary>
    public interface ISmartBrowserLibraresConfigurationProvider
    {
        BrowserLibrariesConfiguration Provide();
        void SetActive(LibraryLocation lib);
    }
}
