using AlroVel.Revit.SmartBrowser.LoggerUtilities;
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
        // Exceptions from loading the markup are logged and passed on, so no half-built view
        // is shown.
        try
        {
            InitializeComponent();
        } 
        catch(Exception e)
        {
            LoggingUtilities.WriteToLogFile(e.Message);
            throw;
        }
    }

}
