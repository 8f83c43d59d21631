/*
 * Code-behind for a WPF user control whose constructor only loads its markup; behavior comes from
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView.LibraryReaderRepository;

/// <summary>
/// Interaction logic for FamilyCreationView.xaml
/// </summary>
public partial class FamilyCreationView : UserControl
{
    public FamilyCreationView()
    {
        InitializeComponent();
    }
}
