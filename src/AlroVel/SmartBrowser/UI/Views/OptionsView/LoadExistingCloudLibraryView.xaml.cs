/*
 * Code-behind for a WPF user control whose constructor only loads its markup; behavior comes from
 * XAML and bindings.
 */
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for LoadExistingCloudLibraryView.xaml
/// </summary>
public partial class LoadExistingCloudLibraryView : UserControl
{
    public LoadExistingCloudLibraryView()
    {
        InitializeComponent();

    }
}
