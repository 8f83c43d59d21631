using System.Windows.Controls;
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for ManageLibrarySelectionView.xaml
/// </summary>
public partial class ManageLibrarySelectionView : UserControl
{
    /// <summary>
    /// Buttons for add or remove, edit, update, access, backup deletion, delete and stop sharing.
    /// </summary>
    public ManageLibrarySelectionView() => InitializeComponent();
}
