/*
 * Builds the XML repository that keeps one edition's library-location setting in the settings
 * folder, one file per edition.
 */
using AlroVel.Repository.Data.Factory.Interfaces;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.Models.BrowserSettings;

namespace AlroVel.SmartBrowser.DAL.BrowserSettingsRepository
{
    /// <summary>
    /// The library-location setting (local or company store) of an edition, kept in the user's
    /// settings folder.
    /// </summary>
    public class BrowserLibraryLocationRepositoryFactory : IFactory<IRepository<BrowserLibraryLocation>>
    {
        private readonly SmartBrowserType _browserType;

        public BrowserLibraryLocationRepositoryFactory(SmartBrowserType browserType)
        {
            _browserType = browserType;
        }

        public IRepository<BrowserLibraryLocation> Construct()
        {
            // The lambda runs on each load and save, so the path is resolved then; the enum's name
            // goes into the file name, so FamilyBrowserMUI uses
            // BrowserLibraryLocation.FamilyBrowserMUI.xml.
            return new XmlRepository<BrowserLibraryLocation>(
                () => SettingsFolder.GetFilePath("BrowserLibraryLocation." + _browserType + ".xml"));
        }
    }
}
