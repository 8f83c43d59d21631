/*
 * Code-behind for a WPF user control whose constructor only loads its markup; behavior comes from
 * XAML bindings.
 */
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for LoadExistingLibraryView.xaml
/// </summary>
public partial class LoadExistingLibraryView : UserControl
{
    public LoadExistingLibraryView()
    {
        InitializeComponent();
    }
}
