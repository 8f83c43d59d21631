/*
 * Turns tree selection changes into button state on the options main view model, reached through
 * the LibraryTreeViewModel held in DataContext. Selecting a LibraryLocation makes it the active
 * library and sets the enable and remove-visibility flags from its storage type. Selecting a
 * storage location node clears the flags instead. After either case, the quick-update and manage
 * buttons are recomputed from the resulting flags.
 */
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView
{
    public partial class LibraryTreeView : UserControl
    {
        public LibraryTreeView()
        {
            InitializeComponent();
        }
        //My Treeview Event Handler, Catch SelectedItemChanged Event

        void TreeViewSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The as-cast yields null when DataContext is not a LibraryTreeViewModel; the library
            // branch assumes it is set.
            LibraryTreeViewModel viewModel = DataContext as LibraryTreeViewModel;
            switch (e.NewValue)
            {
                case LibraryLocation library:
                    viewModel!.SetActiveLibraryLocation(library);
                    // The option button follows CanManageLibrary, while the information and IfNull
                    // flags are turned on for any library.
                    viewModel.OptionsMainVm.EnableOptionButton = viewModel.OptionsMainVm.CanManageLibrary();
                    viewModel.OptionsMainVm.EnableInformationButton = true;
                    viewModel.OptionsMainVm.IfNullEnableOptionButton = true;
                    // Company cloud libraries show the share-removal control and hide local
                    // removal; every other storage type gets the reverse.
                    if (library.StorageType == LibraryStorageType.CompanyCloud)
                    {
                        viewModel.OptionsMainVm.RemoveLocalFromListVisibility = System.Windows.Visibility.Collapsed;
                        viewModel.OptionsMainVm.RemoveShareCloudVisibility = System.Windows.Visibility.Visible;
                    } 
                    else 
                    { 
                        viewModel.OptionsMainVm.RemoveLocalFromListVisibility = System.Windows.Visibility.Visible;
                        viewModel.OptionsMainVm.RemoveShareCloudVisibility = System.Windows.Visibility.Collapsed;
                    }
                    
                    break;
                // A storage location node clears all four option flags, so no library action stays
                // enabled.
                case StorageLoacationViewModel _:
                    viewModel.OptionsMainVm.EnableOptionButton = false;
                    viewModel.OptionsMainVm.IfNullEnableOptionButton = false;
                    viewModel.OptionsMainVm.EnableInformationButton = false;
                    viewModel.OptionsMainVm.EnableOptionButtonIfNotCloud = false;
                    break;
            }
            // This runs for every selection, including values matching neither case. Example:
            // IfNull true, IsCloud true, IsLoggedIn false gives false for both buttons, while
            // IsCloud false gives true.
            if (viewModel?.OptionsMainVm is not null)
            {
                viewModel.OptionsMainVm.EnabledQuickUpdateButton = viewModel.OptionsMainVm.IfNullEnableOptionButton && (!viewModel.OptionsMainVm.IsCloud || viewModel.OptionsMainVm.IsLoggedIn);
                viewModel.OptionsMainVm.EnabledManageButton = viewModel.OptionsMainVm.IfNullEnableOptionButton && (!viewModel.OptionsMainVm.IsCloud || viewModel.OptionsMainVm.IsLoggedIn);
            }
        }
    }
}
