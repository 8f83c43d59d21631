using System.Windows;
using System.Windows.Controls;

namespace AlroVel.SmartBrowser.UI.Views.FamiliesBrowses
{
    /// <summary>
    /// Interaction logic for TagView.xaml
    /// </summary>
    public partial class TagView : UserControl
    {
        /// <summary>
        /// Loads the layout declared in TagView.xaml; its named elements stay null until then.
        /// </summary>
        public TagView()
        {
            InitializeComponent();
        }
    }
}
