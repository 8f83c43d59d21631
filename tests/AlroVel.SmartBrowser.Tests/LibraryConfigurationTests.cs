/*
 * Checks how SmartBrowserLibraresConfigurationProvider reads and saves library configurations. The
 * tests cover whether Provide uses the local or the company store given the edition, the Core
 * version and the stored setting, how cloud libraries merge, and where SetActive writes. Each test
 * gets its own settings folder, and the static folder path and Core edition are restored in
 * Dispose.
 */
using System.IO;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.Revit.SmartBrowser.LocalSettings;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.DAL;
using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using Xunit;

namespace AlroVel.SmartBrowser.Tests
{
    /// <summary>A fresh settings folder and the edition put back after each test.</summary>
    public class LibraryConfigurationTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor on each test instance, so these hold the
        /// values that were in force before the folder is switched.
        /// </summary>
        private readonly string _oldFolder = SettingsFolder.Path;
        private readonly SmartBrowserType _oldVersion = Core.SmartBrowserVersion;
        private readonly string _folder = FamilyModel.Folder();

        public LibraryConfigurationTests()
        {
            SettingsFolder.Path = _folder;
        }

        public void Dispose()
        {
            SettingsFolder.Path = _oldFolder;
            Core.SmartBrowserVersion = _oldVersion;
        }

        /// <summary>
        /// Name is set equal to ID, so a library keeps its id as its name unless a test renames it.
        /// </summary>
        private static LibraryLocation Lib(string id, LibraryStorageType type = LibraryStorageType.LocalXml, string location = null, params string[] familiesLocations) =>
            new LibraryLocation { ID = id, Name = id, StorageType = type, StorageLocation = location, FamiliesLocations = familiesLocations.ToList() };

        private static void Store(IRepository<BrowserLibrariesConfiguration> repository, params LibraryLocation[] libs) =>
            repository.Save(new BrowserLibrariesConfiguration { AvailableLibraries = libs.ToList() });

        /// <summary>Every edition's setting says the given type; the local store holds L, the company store C.</summary>
        private void StoreLocalAndCompany(BrowserLibraryType type = BrowserLibraryType.Company)
        {
            // The setting is saved for every edition, so a provider reads the same setting and
            // company path whatever edition it is built for.
            foreach (SmartBrowserType edition in Enum.GetValues(typeof(SmartBrowserType)))
                new BrowserLibraryLocationRepositoryFactory(edition).Construct().Save(new BrowserLibraryLocation
                {
                    BrowserLibraryType = type,
                    CompanyConfigurationPath = Path.Combine(_folder, "company", "Company.xml")
                });
            // The local store holds only L and the company store only C, so the single ID that
            // Provide returns shows which store it read.
            Store(new LibrariesConfigFactory().Construct(), Lib("L"));
            Store(new CompanyLibrariesConfigFactory().Construct(), Lib("C"));
        }

        private static SmartBrowserLibraresConfigurationProvider Provider(SmartBrowserType edition, IRepository<BrowserLibrariesConfiguration> cloud = null) =>
            new SmartBrowserLibraresConfigurationProvider(edition, new BrowserLibraryLocationRepositoryFactory(edition).Construct(),
                new LibrariesConfigFactory().Construct(), new CompanyLibrariesConfigFactory().Construct(), cloud);

        /// <summary>
        /// In these rows, classic editions take C under the Company setting whatever the Core
        /// version. PelvitiaCloud takes C when Core runs FamilyBrowserMUI but L when Core is
        /// PelvitiaCloud too, and the Local setting always gives L.
        /// </summary>
        [Theory]
        [InlineData(SmartBrowserType.FamilyBrowserClassicRevit, SmartBrowserType.PelvitiaCloud, BrowserLibraryType.Company, "C")]
        [InlineData(SmartBrowserType.FamilyBrowserClassicRunTime, SmartBrowserType.PelvitiaCloud, BrowserLibraryType.Company, "C")]
        [InlineData(SmartBrowserType.PelvitiaCloud, SmartBrowserType.FamilyBrowserMUI, BrowserLibraryType.Company, "C")]
        [InlineData(SmartBrowserType.PelvitiaCloud, SmartBrowserType.PelvitiaCloud, BrowserLibraryType.Company, "L")]
        [InlineData(SmartBrowserType.FamilyBrowserClassicRevit, SmartBrowserType.FamilyBrowserMUI, BrowserLibraryType.Local, "L")]
        public void ProvideTakesTheCompanyStoreOnlyForTheNamedEditionsAndTheCompanySetting(SmartBrowserType edition,
            SmartBrowserType coreVersion, BrowserLibraryType type, string expected)
        {
            Core.SmartBrowserVersion = coreVersion;
            Assert.Empty(Provider(edition).Provide().AvailableLibraries);
            StoreLocalAndCompany(type);
            Assert.Equal(expected, Provider(edition).Provide().AvailableLibraries.Single().ID);
        }

        [Fact]
        public void ProvideMergesCloudLibrariesWithoutDuplicates()
        {
            // The local store holds L, a kept entry with families location "folder", and stale;
            // the cloud holds a renamed kept, stale and new.
            Store(new LibrariesConfigFactory().Construct(), Lib("L"), Lib("kept", LibraryStorageType.SelveRelCloud, null, "folder"),
                Lib("stale", LibraryStorageType.SelveRelCloud));
            var cloud = new XmlRepository<BrowserLibrariesConfiguration>(() => Path.Combine(_folder, "cloud.xml"));
            var fromCloud = new[] { "kept", "stale", "new" }.Select(id => Lib(id, LibraryStorageType.SelveRelCloud)).ToArray();
            fromCloud[0].Name = "cloud copy";
            Store(cloud, fromCloud);

            var libraries = Provider(SmartBrowserType.PelvitiaCloud, cloud).Provide().AvailableLibraries;

            // Only new is appended after the local entries, since matching IDs are not added
            // twice. The local copy of kept wins, keeping its name and families location.
            Assert.Equal(new[] { "L", "kept", "stale", "new" }, libraries.Select(l => l.ID));
            Assert.Equal("kept", libraries[1].Name);
            Assert.Equal(new[] { "folder" }, libraries[1].FamiliesLocations);
        }

        [Fact]
        public void SetActiveSavesOnlyAnExistingOrWorksharedLibrary()
        {
            Core.SmartBrowserVersion = SmartBrowserType.FamilyBrowserClassicRevit;
            StoreLocalAndCompany();
            var provider = Provider(SmartBrowserType.FamilyBrowserClassicRevit);
            var existing = Path.Combine(_folder, "library.xml");
            File.WriteAllText(existing, "<Library />");

            // Neither a LocalXml library whose file is missing nor null is saved, so no active
            // library is set.
            provider.SetActive(Lib("missing", LibraryStorageType.LocalXml, Path.Combine(_folder, "none.xml")));
            provider.SetActive(null);
            Assert.Null(provider.Provide().ActiveLibraryID);
            provider.SetActive(Lib("C", LibraryStorageType.LocalXml, existing));
            // With the classic edition and the Company setting, the active library goes to the
            // company store, and the local store stays without one.
            Assert.Equal("C", new CompanyLibrariesConfigFactory().Construct().Load().ActiveLibraryID);
            // A WorksharedRevit library is saved even though its file does not exist.
            provider.SetActive(Lib("shared", LibraryStorageType.WorksharedRevit, Path.Combine(_folder, "none.rvt")));
            Assert.Equal("shared", provider.Provide().ActiveLibraryID);
            Assert.Null(new LibrariesConfigFactory().Construct().Load().ActiveLibraryID);
        }
    }
}
