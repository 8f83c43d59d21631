using System.Windows.Controls;
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for LibrarySelectionView.xaml
/// </summary>
public partial class LibrarySelectionView : UserControl
{
    /// <summary>
    /// Markup-only view offering local, network and cloud library buttons.
    /// </summary>
    public LibrarySelectionView() => InitializeComponent();
}
