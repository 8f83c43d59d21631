using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel
{
    /// <summary>
    /// The libraries of the configuration grouped by storage type; choosing one makes it the
    /// active library.
    /// </summary>
    public class LibraryTreeViewModel : BindableBase
    {
        private readonly ISmartBrowserLibraresConfigurationProvider _provider;
        private List<StorageLoacationViewModel> _storages = new List<StorageLoacationViewModel>();
        private LibraryLocation? _selectedLibrary;

        public LibraryTreeViewModel(ISmartBrowserLibraresConfigurationProvider provider)
        {
            _provider = provider;
            Reload();
        }

        /// <summary>
        /// The options view model whose buttons the tree view enables on selection.
        /// </summary>
        public OptionsMainViewModel? OptionsMainVm { get; set; }

        public List<StorageLoacationViewModel> Storages
        {
            get { return _storages; }
            private set { SetProperty(ref _storages, value); }
        }

        public LibraryLocation? SelectedLibrary
        {
            get { return _selectedLibrary; }
            private set { SetProperty(ref _selectedLibrary, value); }
        }

        public void Reload()
        {
            Storages = StorageLoacationViewModel.Group(_provider.Provide().AvailableLibraries);
        }

        /// <summary>
        /// Selects the library and saves it as the active one.
        /// </summary>
        public void SetActiveLibraryLocation(LibraryLocation library)
        {
            SelectedLibrary = library;
            _provider.SetActive(library);
        }
    }
}
