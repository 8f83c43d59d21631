using System.ComponentModel;
using AlroVel.Common.Excecutors.Implementations;
using AlroVel.Wpf.Preload;
using Autodesk.Revit.UI;

namespace AlroVel.BimTreeCore.UI.QuickHide.Windows
{
    /// <summary>
    /// One modeless window, shown or hidden in turn, whose check boxes hide or unhide the
    /// categories of the active view.
    /// </summary>
    public partial class QuickHideTreeWindow
    {
        private static QuickHideTreeWindow? _instance;
        private ActionExecutor? _executor;

        private QuickHideTreeWindow()
        {
            Preloader.Load();
            InitializeComponent();
            // Closing only hides the window, so the single instance can be shown again.
            Closing += (sender, e) =>
            {
                e.Cancel = true;
                Hide();
            };
        }

        public static QuickHideTreeWindow GetInstance()
        {
            return _instance ??= new QuickHideTreeWindow();
        }

        /// <summary>
        /// Hides the window when it is shown; else lists the active view's categories and shows it.
        /// </summary>
        public void ShowHide(UIApplication uiApp)
        {
            if (IsVisible)
            {
                Hide();
                return;
            }

            // Created here, in the command, where the host allows an external event to be made; made
            // without the application, as the window stays open after the command and its actions
            // wait for the host's external event.
            _executor ??= new ActionExecutor(null);
            var document = uiApp.ActiveUIDocument.Document;
            var view = document.ActiveView;
            var items = QuickHideCategories.ForView(document, view);
            foreach (var item in items)
            {
                item.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName != nameof(QuickHideCategoryItem.IsVisible))
                        return;
                    var visible = item.IsVisible;
                    _executor.Run(app => QuickHideCategories.SetVisibility(document, view, item, visible));
                };
            }
            Title = view.Name;
            CategoriesListBox.ItemsSource = items;
            Show();
        }
    }
}
