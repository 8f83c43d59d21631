using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.LibraryTypeSelection;

/// <summary>
/// Interaction logic for LibraryTypeSelectionView.xaml
/// </summary>
public partial class LibraryTypeSelectionView : UserControl
{
    /// <summary>
    /// The markup holds only an empty grid, and this class adds no behavior.
    /// </summary>
    public LibraryTypeSelectionView() => InitializeComponent();
}
