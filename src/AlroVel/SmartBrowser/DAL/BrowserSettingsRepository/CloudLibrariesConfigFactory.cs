using AlroVel.Repository.Data.Factory.Interfaces;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using AlroVel.SmartBrowser.DAL.LibraryReaders.Cloud;
using AlroVel.SmartBrowser.Models.BrowserSettings;

namespace AlroVel.SmartBrowser.DAL.BrowserSettingsRepository
{
    /// <summary>
    /// The cloud libraries as a configuration; with no reader set there is no cloud repository.
    /// </summary>
    public class CloudLibrariesConfigFactory : IFactory<IRepository<BrowserLibrariesConfiguration>>
    {
        private CloudReader _cloudReader;

        public CloudLibrariesConfigFactory SetCloudReader(CloudReader cloudReader)
        {
            _cloudReader = cloudReader;
            return this;
        }

        /// <summary>
        /// The libraries the reader finds now are written to the settings folder's cloud file,
        /// which is the repository handed back.
        /// </summary>
        public IRepository<BrowserLibrariesConfiguration> Construct()
        {
            if (_cloudReader == null)
                return null;
            var repository = new XmlRepository<BrowserLibrariesConfiguration>(() => SettingsFolder.GetFilePath("CloudLibraries.xml"));
            repository.Save(new BrowserLibrariesConfiguration
            {
                AvailableLibraries = _cloudReader.GetLibraries().Select(l => new LibraryLocation
                {
                    ID = l.Id,
                    Name = l.Name,
                    StorageType = LibraryStorageType.SelveRelCloud
                }).ToList()
            });
            return repository;
        }
    }
}
