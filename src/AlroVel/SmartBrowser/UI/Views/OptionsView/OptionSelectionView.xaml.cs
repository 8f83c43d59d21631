/*
 * Code-behind for a WPF user control whose constructor only loads its markup from XAML.
 */
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for OptionSelectionView.xaml
/// </summary>
public partial class OptionSelectionView : UserControl
{
    public OptionSelectionView() => InitializeComponent();
}
