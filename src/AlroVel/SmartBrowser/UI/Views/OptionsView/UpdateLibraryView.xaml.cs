using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for UpdateLibraryView.xaml
/// </summary>
public partial class UpdateLibraryView : UserControl
{
    /// <summary>
    /// The markup holds only an empty grid, and this class adds no behavior.
    /// </summary>
    public UpdateLibraryView()
    {
        InitializeComponent();
    }
}
