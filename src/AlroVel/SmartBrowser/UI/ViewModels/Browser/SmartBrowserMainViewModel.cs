/*
 * Drives the browser pane. Refresh reads the library configuration through the provider, picks the
 * library whose ID equals ActiveLibraryID, and fills FamiliesTree from a repository built for that
 * library. Refresh runs at construction, on every MainVisibilityChangedEvent and after the options
 * dialog closes. The load command passes the selected family types to FamiliesLoader through the
 * executor. The graphical analysis window receives whatever families the tree currently holds.
 */
using System.Windows.Input;
using AlroVel.Common.Excecutors.Implementations;
using AlroVel.Repository.Data.Factory.Interfaces;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.SmartBrowser.BusinessLogic.FamiliesLoading;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.SmartBrowser.UI.ViewModels.Browser.BrowserTreeOrganizer;
using AlroVel.SmartBrowser.UI.ViewModels.Events;
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using AlroVel.SmartBrowser.UI.Views.FamiliesBrowses;
using AlroVel.SmartBrowser.UI.Views.OptionsView;
using AlroVel.Wpf.Extensions.Base;
using Prism.Events;

namespace AlroVel.SmartBrowser.UI.ViewModels.Browser
{
    /// <summary>
    /// The browser: the active library's families, loading the checked types into the active
    /// document, and the options and graphical analysis windows.
    /// </summary>
    public class SmartBrowserMainViewModel : ViewModelBase
    {
        private readonly SmartBrowserType _edition;
        private readonly SmartBrowserLibraresConfigurationProvider _librariesProvider;
        private readonly IRepository<BrowserLibraryLocation> _libraryTypeRepository;
        private readonly IFactory<IRepository<List<oFamily>>, LibraryLocation> _familiesRepositoryFactory;
        private readonly ActionExecutor _executor;
        /// <summary>
        /// Null when no configured library matches ActiveLibraryID.
        /// </summary>
        private LibraryLocation? _activeLibrary;

        public SmartBrowserMainViewModel(SmartBrowserType edition,
            SmartBrowserLibraresConfigurationProvider librariesProvider,
            IRepository<BrowserLibraryLocation> libraryTypeRepository,
            IFactory<IRepository<List<oFamily>>, LibraryLocation> familiesRepositoryFactory,
            ActionExecutor executor,
            IEventAggregator eventAggregator)
        {
            _edition = edition;
            _librariesProvider = librariesProvider;
            _libraryTypeRepository = libraryTypeRepository;
            _familiesRepositoryFactory = familiesRepositoryFactory;
            _executor = executor;
            LoadCommand = new RelayCommand(_ => LoadCheckedTypes());
            OptionsCommand = new RelayCommand(_ => OpenOptions());
            GraphicalAnalysisCommand = new RelayCommand(_ => OpenGraphicalAnalysis());
            // The pane is shown again: the libraries may have changed meanwhile.
            eventAggregator.GetEvent<MainVisibilityChangedEvent>().Subscribe(Refresh);
            Refresh();
        }

        public FamiliesTreeViewModel FamiliesTree { get; } = new FamiliesTreeViewModel();
        public ICommand LoadCommand { get; }
        public ICommand OptionsCommand { get; }
        public ICommand GraphicalAnalysisCommand { get; }

        public LibraryLocation? ActiveLibrary
        {
            get { return _activeLibrary; }
            private set { SetProperty(ref _activeLibrary, value); }
        }

        /// <summary>
        /// Reads the configuration again and shows the families of its active library.
        /// </summary>
        public void Refresh()
        {
            // The configuration is read anew on every call, so a library chosen in the options
            // window shows up here. For example, with libraries "A" and "B" and ActiveLibraryID
            // "B", B is shown. With "C", nothing matches, ActiveLibrary becomes null and the tree
            // is loaded with an empty list.
            var configuration = _librariesProvider.Provide();
            ActiveLibrary = configuration.AvailableLibraries.FirstOrDefault(l => l.ID == configuration.ActiveLibraryID);
            FamiliesTree.Load(ActiveLibrary == null
                ? new List<oFamily>()
                : _familiesRepositoryFactory.Construct(ActiveLibrary).Load());
        }

        private void LoadCheckedTypes()
        {
            // With nothing selected the list is empty and the executor is never called.
            var types = FamiliesTree.SelectedFamilyTypes.Where(t => t.IsSelected).ToList();
            if (types.Count > 0)
                _executor.Run(app => FamiliesLoader.LoadChecked(app.ActiveUIDocument.Document, types));
        }

        /// <summary>
        /// Company libraries get the simple options, the MUI edition the full ones, others the
        /// library options; the browser then shows the library chosen there.
        /// </summary>
        private void OpenOptions()
        {
            // The library type is loaded from the store on every open, so a change saved in the
            // full options affects the next open.
            if (_libraryTypeRepository.Load().BrowserLibraryType == BrowserLibraryType.Company)
                new SimpleBrowserOptionsMainView(new CompanyLibraryRepositoryViewModel(_librariesProvider)).ShowDialog();
            else if (_edition == SmartBrowserType.FamilyBrowserMUI)
                new FullOptionsMainView(new FullOptionsMainViewModel(_librariesProvider, _libraryTypeRepository)).ShowDialog();
            else
                new BrowserOptionsMainView(new OptionsMainViewModel(_librariesProvider)).ShowDialog();
            // ShowDialog blocks until the window closes, so this refresh picks up what was chosen
            // there.
            Refresh();
        }

        private void OpenGraphicalAnalysis()
        {
            // Analyses the families from the last Refresh, not a new read of the library.
            new GraphicalAnalysisView(new GraphicalAnalysisViewModel(FamiliesTree.Families)).ShowDialog();
        }
    }
}
