#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : cQuickHide.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Implements the toolbar button that shows or hides the quick hide window
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using System.Windows.Forms;
using AlroVel.BimTreeCore.UI.QuickHide.Windows;
using AlroVel.Common.Command;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Prism.Events;

#endregion

namespace AlroVel.SmartBrowser.Commands
{
    /// <summary>
    ///     Contains the Entry point of the library the Execute method
    ///     It uses Add-in Manager Implementation of the IExternalCommand
    ///     Interface and does not implement a DB transaction or regeneration
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class cQuickHide : ICommandStart
    {
        private static IEventAggregator _eventAggregator;
        #region Execution

        public UIApplication UiApp { get; set; }

        /// <summary>
        ///     A public method called by Add-in Manager to run the
        ///     command.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// UiApp must be set before Core starts, because Core calls back into the parameterless
        /// Start, which reads it.
        /// </summary>
        public Result Start(UIApplication UiApp)
        {
            this.UiApp = UiApp;
            var core = new Core();
            core.Start(this);

            return core.Result;
        }

        public Result Start()
        {
            try
            {
                // ShowHide toggles the single shared window instance. Any exception it throws is
                // swallowed, so the command always returns Succeeded.
                QuickHideTreeWindow.GetInstance().ShowHide(UiApp);
            }
            catch
            {
                ;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Always available, in every edition.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

        #endregion Main Method
    }
}
