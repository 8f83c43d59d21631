using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.LibrarySynchronization;

/// <summary>
/// Interaction logic for SynchronizationView.xaml
/// </summary>
public partial class SynchronizationView : UserControl
{
    /// <summary>
    /// Synchronization panel hosted in the options main view. Its markup is an empty grid.
    /// </summary>
    public SynchronizationView() => InitializeComponent();
}
