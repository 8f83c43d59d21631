using System.Windows.Controls;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewProviders;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// The browser: the families of the active library, the chosen family and its types.
    /// </summary>
    public partial class SmartBrowserMainView : UserControl
    {
        public SmartBrowserMainView(SmartBrowserMainViewModelProvider provider)
        {
            InitializeComponent();
            DataContext = provider.Provide();
        }
    }
}
