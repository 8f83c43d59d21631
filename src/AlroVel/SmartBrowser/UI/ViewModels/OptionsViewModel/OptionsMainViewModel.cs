/*
 * Holds the options window's state. The constructor creates the library tree view model and gives
 * it a back reference through OptionsMainVm, so the tree can set the button flags below when a
 * node is chosen. IsCloud and CanManageLibrary read the tree's SelectedLibrary each time they are
 * called, so they follow the current selection.
 */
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
        /// <summary>
        /// Built once and checked only for cloud libraries in CanManageLibrary.
        /// </summary>
        private static readonly IPermission ManagePermission = new IdentityManager.Permission { Name = "feature_modify" };
        private bool _enableInformationButton;

        public OptionsMainViewModel(SmartBrowserLibraresConfigurationProvider provider)
        {
            LibraryTreeVm = new LibraryTreeViewModel(provider) { OptionsMainVm = this };
            CloseCommand = new RelayCommand(_ => CloseView(true));
        }

        public LibraryTreeViewModel LibraryTreeVm { get; }
        public ICommand CloseCommand { get; }

        public bool EnableInformationButton { get { return _enableInformationButton; } set { SetProperty(ref _enableInformationButton, value); } }
        public bool EnableOptionButton { get; set; }
        public bool IfNullEnableOptionButton { get; set; }
        public bool EnableOptionButtonIfNotCloud { get; set; }
        public bool EnabledQuickUpdateButton { get; set; }
        public bool EnabledManageButton { get; set; }
        public Visibility RemoveLocalFromListVisibility { get; set; }
        /// <summary>
        /// Starts collapsed. RemoveLocalFromListVisibility keeps the enum's default, Visible.
        /// </summary>
        public Visibility RemoveShareCloudVisibility { get; set; } = Visibility.Collapsed;

        public bool IsCloud
        {
            get
            {
                // With no selection the storage type is null, matches neither cloud value, and
                // IsCloud is false.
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
            // For example, a LocalXml library whose StorageLocation file is missing gives false.
            // So does a cloud library when the signed-in identity lacks the permission.
            return IsCloud ? IdentityManager.Holds(ManagePermission) : InputOutputUtilities.FileExists(library.StorageLocation);
        }
    }
}
