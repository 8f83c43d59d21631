using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using AlroVel.SmartBrowser.UI.Views.OptionsView.CloudLibraryRepository;
using AlroVel.SmartBrowser.UI.Views.OptionsView.CompanyLibraryRepository;
using AlroVel.SmartBrowser.UI.Views.OptionsView.ExternalLibraryFilesRepository;
using AlroVel.SmartBrowser.UI.Views.OptionsView.LibraryReaderRepository;
using AlroVel.SmartBrowser.UI.Views.OptionsView.LibraryRepository;
using AlroVel.SmartBrowser.UI.Views.OptionsView.LibrarySynchronization;
using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.OptionsView;

/// <summary>
/// Interaction logic for OptionsMainView.xaml
/// </summary>
public partial class OptionsMainView : UserControl
{
    public OptionsMainView()
    {
        // Exceptions from loading the markup are caught and dropped. The view is still created,
        // but its named panels may then be null.
        try
        {
            InitializeComponent();
        } 
        catch(Exception)
        {

        }
    }

}
