/*
 * Supplies the XML repository for the user's own library list, stored as
 * LibrariesConfiguration.xml in the settings folder.
 */
using AlroVel.Repository.Data.Factory.Interfaces;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using AlroVel.SmartBrowser.Models.BrowserSettings;

namespace AlroVel.SmartBrowser.DAL.BrowserSettingsRepository
{
    /// <summary>
    /// The user's own libraries configuration, in the settings folder.
    /// </summary>
    public class LibrariesConfigFactory : IFactory<IRepository<BrowserLibrariesConfiguration>>
    {
        public IRepository<BrowserLibrariesConfiguration> Construct()
        {
            // The path is passed as a lambda, so it is resolved each time the repository invokes
            // it.
            return new XmlRepository<BrowserLibrariesConfiguration>(
                () => SettingsFolder.GetFilePath("LibrariesConfiguration.xml"));
        }
    }
}
