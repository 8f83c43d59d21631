/*
 * Supplies the browser's library configuration. The settings come from either a local or a company
 * repository, and when a cloud repository is supplied its libraries are merged in.
 * GetSettingsRepository makes that choice on every call from the browser type, the global browser
 * version and the stored library type. SetActive reloads through Provide and saves the chosen
 * library ID back to the same repository.
 */
using System.Collections.Generic;
using System.Linq;
using AlroVel.Common.ValueProviders.Interfaces;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using IRepository = AlroVel.Repository.Repositories.Interfaces.IRepository<AlroVel.SmartBrowser.Models.BrowserSettings.BrowserLibraryLocation>;

namespace AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders
{
    public class SmartBrowserLibraresConfigurationProvider :
        DAL.BrowserSettingsRepository.ISmartBrowserLibraresConfigurationProvider,
        IProvider<BrowserLibrariesConfiguration>
    {
        private SmartBrowserType _browserType;
        /// <summary>
        /// Its loaded BrowserLibraryType decides whether the company or the local repository holds
        /// the settings.
        /// </summary>
        private IRepository<BrowserLibraryLocation> _libraryTypeRepository;
        private IRepository<BrowserLibrariesConfiguration> _localRepository;
        private IRepository<BrowserLibrariesConfiguration> _companyRepository;
        private IRepository<BrowserLibrariesConfiguration> _cloudRepository;
        /// <summary>
        /// Setters share the backing fields with GetSettingsRepository, so replacing a repository
        /// affects later Provide and SetActive calls.
        /// </summary>
        public IRepository<BrowserLibrariesConfiguration> LocalRepository
        {
            get { return _localRepository; }
            set { _localRepository = value; }
        }
        public IRepository<BrowserLibrariesConfiguration> CompanyRepository
        {
            get { return _companyRepository; }
            set { _companyRepository = value; }
        }
        public IRepository<BrowserLibrariesConfiguration> CloudRepository
        {
            get { return _cloudRepository; }
            set { _cloudRepository = value; }
        }
        public SmartBrowserLibraresConfigurationProvider
            (SmartBrowserType browserType,
            IRepository libraryTypeRepository,
            IRepository<BrowserLibrariesConfiguration> localRepository,
            IRepository<BrowserLibrariesConfiguration> companyRepository,
            IRepository<BrowserLibrariesConfiguration> cloudRepository = null)
        {
            this._browserType = browserType;
            this._libraryTypeRepository = libraryTypeRepository;
            this._localRepository = localRepository;
            this._companyRepository = companyRepository;
            this._cloudRepository = cloudRepository;
        }
        public BrowserLibrariesConfiguration Provide()
        {
            var settings = GetSettingsRepository().Load();
            if (CloudRepository != null)
            {
                // Cloud entries with no family locations are dropped first so a cloud copy with
                // the same ID can replace them. E.g. a local entry ID 5 with zero locations is
                // removed, then cloud ID 5 is added; an entry with locations is kept and the cloud
                // ID 5 is skipped.
                settings.AvailableLibraries.RemoveAll(library => (library.StorageType ==
                    LibraryStorageType.SelveRelCloud && library.FamiliesLocations!.Count() == 0));
                var cloudConfiguration = CloudRepository.Load();
                // Cloud libraries are appended only when their ID is not already present.
                settings.AvailableLibraries.AddRange(cloudConfiguration.AvailableLibraries
                    .Where(library => !settings.AvailableLibraries.Select(s => s.ID).Contains(library.ID)));
            }
            return settings;
        }

        private IRepository<BrowserLibrariesConfiguration> GetSettingsRepository()
        {
            // The company repository is used only when the browser type is one of the two classic
            // types, or Core.SmartBrowserVersion is MUI, and the stored library type is Company;
            // every other case uses the local repository.
            if (!(_browserType == SmartBrowserType.FamilyBrowserClassicRevit ||
                _browserType == SmartBrowserType.FamilyBrowserClassicRunTime ||
                Core.SmartBrowserVersion == SmartBrowserType.FamilyBrowserMUI) ||
                _libraryTypeRepository.Load().BrowserLibraryType != BrowserLibraryType.Company)
            {
                return _localRepository;
            }
            else
            {
                return _companyRepository;
            }
        }

        /// <summary>
        /// Only libraries whose storage location exists as a file, or that are workshared Revit
        /// libraries, can become active; any exception is swallowed, leaving the active library
        /// unchanged.
        /// </summary>
        public void SetActive(LibraryLocation lib)
        {
            try
            {
                if (lib != null)
                {
                    if (Utilities.InputOutputUtilities.FileExists(lib?.StorageLocation) ||
                        (lib != null && lib.StorageType == LibraryStorageType.WorksharedRevit))
                    {
                        // Provide includes the cloud merge, so the merged library list is saved
                        // along with the new active ID.
                        var settings = Provide();
                        settings.ActiveLibraryID = lib.ID;
                        GetSettingsRepository().Save(settings);
                    }
                }
            }
            catch { }
        }
    }
}
