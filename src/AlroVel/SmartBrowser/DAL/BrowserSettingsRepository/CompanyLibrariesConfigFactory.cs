using AlroVel.Repository.Data.Factory.Interfaces;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.SmartBrowser.Models.BrowserSettings;

namespace AlroVel.SmartBrowser.DAL.BrowserSettingsRepository
{
    /// <summary>
    /// The company libraries configuration: the file the running edition's library-location
    /// setting points to, looked up on each load and save.
    /// </summary>
    public class CompanyLibrariesConfigFactory : IFactory<IRepository<BrowserLibrariesConfiguration>>
    {
        public IRepository<BrowserLibrariesConfiguration> Construct()
        {
            var libraryLocationRepository = new BrowserLibraryLocationRepositoryFactory(Core.SmartBrowserVersion).Construct();
            return new XmlRepository<BrowserLibrariesConfiguration>(
                () => libraryLocationRepository.Load().CompanyConfigurationPath);
        }
    }
}
