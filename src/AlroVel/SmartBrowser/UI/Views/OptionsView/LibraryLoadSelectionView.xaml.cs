using System.Windows.Controls;
namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for LibraryLoadSelectionView.xaml
/// </summary>
public partial class LibraryLoadSelectionView : UserControl
{
    /// <summary>
    /// Markup-only view with buttons to load a local library, or a cloud library from local or
    /// cloud.
    /// </summary>
    public LibraryLoadSelectionView() => InitializeComponent();
}
