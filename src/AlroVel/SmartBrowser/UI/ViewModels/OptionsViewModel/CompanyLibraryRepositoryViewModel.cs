using AlroVel.SmartBrowser.DAL.BrowserSettingsRepository;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel
{
    /// <summary>
    /// Options when the libraries come from the company configuration: only the choice of the
    /// active library among the company's libraries.
    /// </summary>
    public class CompanyLibraryRepositoryViewModel : ViewModelBase
    {
        private readonly ISmartBrowserLibraresConfigurationProvider _provider;
        private LibraryLocation? _selectedLibrary;

        public CompanyLibraryRepositoryViewModel(ISmartBrowserLibraresConfigurationProvider provider)
        {
            _provider = provider;
            var configuration = provider.Provide();
            Libraries = configuration.AvailableLibraries;
            _selectedLibrary = Libraries.FirstOrDefault(l => l.ID == configuration.ActiveLibraryID);
        }

        public List<LibraryLocation> Libraries { get; }

        /// <summary>
        /// The chosen library is saved as the active one.
        /// </summary>
        public LibraryLocation? SelectedLibrary
        {
            get { return _selectedLibrary; }
            set
            {
                if (SetProperty(ref _selectedLibrary, value) && value != null)
                    _provider.SetActive(value);
            }
        }
    }
}
