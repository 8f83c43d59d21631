using System.Windows;
using System.Windows.Input;
using AlroVel.Common.Authorization;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.Utilities;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel
{
    /// <summary>
    /// The options window: the library tree and the state of the library buttons, which
    /// LibraryTreeView sets when a node is chosen.
    /// </summary>
    public class OptionsMainViewModel : ViewModelBase
    {
        private static readonly IPermission ManagePermission = new IdentityManager.Permission { Name = "feature_modify" };
        private readonly SmartBrowserLibraresConfigurationProvider _provider;

        private bool _enableOptionButton;
        private bool _enableInformationButton;
        private bool _ifNullEnableOptionButton;
        private bool _enableOptionButtonIfNotCloud;
        private bool _enabledQuickUpdateButton;
        private bool _enabledManageButton;
        private Visibility _removeLocalFromListVisibility = Visibility.Visible;
        private Visibility _removeShareCloudVisibility = Visibility.Collapsed;

        public OptionsMainViewModel(SmartBrowserLibraresConfigurationProvider provider)
        {
            _provider = provider;
            LibraryTreeVm = new LibraryTreeViewModel(provider) { OptionsMainVm = this };
            LibraryTreeVm.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != nameof(LibraryTreeViewModel.SelectedLibrary))
                    return;
                RaisePropertyChanged(nameof(IsCloud));
                EnableOptionButtonIfNotCloud = !IsCloud;
            };
            RemoveLocalFromListCommand = new RelayCommand(_ => RemoveLocalFromList());
            CloseCommand = new RelayCommand(_ => CloseView(true));
        }

        public LibraryTreeViewModel LibraryTreeVm { get; }
        public ICommand RemoveLocalFromListCommand { get; }
        public ICommand CloseCommand { get; }

        public bool EnableOptionButton { get { return _enableOptionButton; } set { SetProperty(ref _enableOptionButton, value); } }
        public bool EnableInformationButton { get { return _enableInformationButton; } set { SetProperty(ref _enableInformationButton, value); } }
        public bool IfNullEnableOptionButton { get { return _ifNullEnableOptionButton; } set { SetProperty(ref _ifNullEnableOptionButton, value); } }
        public bool EnableOptionButtonIfNotCloud { get { return _enableOptionButtonIfNotCloud; } set { SetProperty(ref _enableOptionButtonIfNotCloud, value); } }
        public bool EnabledQuickUpdateButton { get { return _enabledQuickUpdateButton; } set { SetProperty(ref _enabledQuickUpdateButton, value); } }
        public bool EnabledManageButton { get { return _enabledManageButton; } set { SetProperty(ref _enabledManageButton, value); } }
        public Visibility RemoveLocalFromListVisibility { get { return _removeLocalFromListVisibility; } set { SetProperty(ref _removeLocalFromListVisibility, value); } }
        public Visibility RemoveShareCloudVisibility { get { return _removeShareCloudVisibility; } set { SetProperty(ref _removeShareCloudVisibility, value); } }

        public bool IsCloud
        {
            get
            {
                var storageType = LibraryTreeVm.SelectedLibrary?.StorageType;
                return storageType == LibraryStorageType.SelveRelCloud || storageType == LibraryStorageType.CompanyCloud;
            }
        }

        public bool IsLoggedIn => IdentityManager.SignedInUser != null;

        /// <summary>
        /// A cloud library needs the signed-in user's modify permission; any other library needs
        /// its families file to exist.
        /// </summary>
        public bool CanManageLibrary()
        {
            var library = LibraryTreeVm.SelectedLibrary;
            if (library == null)
                return false;
            return IsCloud ? IdentityManager.Holds(ManagePermission) : InputOutputUtilities.FileExists(library.StorageLocation);
        }

        /// <summary>
        /// Removes the chosen library from the user's own list of libraries.
        /// </summary>
        private void RemoveLocalFromList()
        {
            var library = LibraryTreeVm.SelectedLibrary;
            if (library == null)
                return;
            var configuration = _provider.LocalRepository.Load();
            configuration.AvailableLibraries.RemoveAll(l => l.ID == library.ID);
            _provider.LocalRepository.Save(configuration);
            LibraryTreeVm.Reload();
        }
    }
}
