/*
 * Extends the options view model with the choice of library source. The constructor copies the
 * stored BrowserLibraryLocation into two bound properties. SaveLibraryLocationCommand writes them
 * back as a new object and reloads the inherited library tree. Edits are only stored when that
 * command runs, because closing the window saves nothing.
 */
using System.Windows.Input;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel
{
    /// <summary>
    /// The MUI edition's options: the library tree, and where the libraries are read from (the
    /// user's own list or a company configuration file).
    /// </summary>
    public class FullOptionsMainViewModel : OptionsMainViewModel
    {
        private readonly IRepository<BrowserLibraryLocation> _libraryTypeRepository;
        private BrowserLibraryType _libraryType;
        private string _companyConfigurationPath;

        public FullOptionsMainViewModel(SmartBrowserLibraresConfigurationProvider provider,
            IRepository<BrowserLibraryLocation> libraryTypeRepository) : base(provider)
        {
            _libraryTypeRepository = libraryTypeRepository;
            var location = libraryTypeRepository.Load();
            _libraryType = location.BrowserLibraryType;
            _companyConfigurationPath = location.CompanyConfigurationPath;
            SaveLibraryLocationCommand = new RelayCommand(_ => SaveLibraryLocation());
        }

        /// <summary>
        /// All enum values in declaration order, Local then Company, for the view's choice list.
        /// </summary>
        public BrowserLibraryType[] LibraryTypes { get; } = (BrowserLibraryType[])Enum.GetValues(typeof(BrowserLibraryType));
        public ICommand SaveLibraryLocationCommand { get; }

        public BrowserLibraryType LibraryType
        {
            get { return _libraryType; }
            set { SetProperty(ref _libraryType, value); }
        }

        public string CompanyConfigurationPath
        {
            get { return _companyConfigurationPath; }
            set { SetProperty(ref _companyConfigurationPath, value); }
        }

        /// <summary>
        /// Saves the choice and shows the libraries of the store it selects.
        /// </summary>
        private void SaveLibraryLocation()
        {
            // The company path is saved even when Local is chosen, so switching back to Company
            // keeps it.
            _libraryTypeRepository.Save(new BrowserLibraryLocation
            {
                BrowserLibraryType = LibraryType,
                CompanyConfigurationPath = CompanyConfigurationPath
            });
            // The tree reloads so it shows the store just selected. The main browser follows after
            // the dialog closes, when its Refresh runs.
            LibraryTreeVm.Reload();
        }
    }
}
