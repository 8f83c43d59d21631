/*
 * Code-behind for a WPF user control whose constructor only loads its markup; behavior comes from
 * XAML.
 */
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.ExternalLibraryFilesRepository;

/// <summary>
/// Interaction logic for FamilyFilesLocationView.xaml
/// </summary>
public partial class FamilyFilesLocationView : UserControl
{
    public FamilyFilesLocationView()
    {
        InitializeComponent();
    }
}
