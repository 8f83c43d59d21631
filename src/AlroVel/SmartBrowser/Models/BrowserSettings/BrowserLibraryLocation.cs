namespace AlroVel.SmartBrowser.Models.BrowserSettings
{
    /// <summary>
    /// Which store the browser takes its libraries from; for Company, the path of the company
    /// configuration file.
    /// </summary>
    public class BrowserLibraryLocation
    {
        public BrowserLibraryType BrowserLibraryType { get; set; }
        public string CompanyConfigurationPath { get; set; }
    }
}
