#region Header

// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
// File Name          : commandPurgeFamily.CS
// -----------------------------------------------------------------------------------------------------
// Description        : Purges families in a project
// -----------------------------------------------------------------------------------------------------
// -----------------------------------------------------------------------------------------------------
#endregion

#region Namespaces

using System.Windows.Forms;
using AlroVel.Common.Command;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

#endregion

namespace AlroVel.SmartBrowser.Commands
{
    /// <summary>
    ///     Contains the Entry point of the library the Execute method
    ///     It uses Add-in Manager Implementation of the IExternalCommand
    ///     Interface and does not implement a DB transaction or regeneration
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class commandPurgeFamily : ICommandStart
    {
        #region Execution

        /// <summary>
        /// Passed unchanged to the purge command as its element set. This class never assigns it,
        /// so it holds only what a caller set before Start runs.
        /// </summary>
        public ElementSet elements;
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
        /// UiApp is stored before Core starts because Core calls back into the parameterless Start,
        /// which reads it. The value returned is whatever result Core records after that call.
        /// </summary>
        public Result Start(UIApplication UiApp)
        {
            this.UiApp = UiApp;
            var core = new Core();
            core.Start(this);
            return core.Result;
        }

        /// <summary>
        /// Entry point that Core invokes. It forwards to the purge command with a fresh empty
        /// message, so any message written back is not passed on.
        /// </summary>
        public Result Start()
        {
            var message = string.Empty;
            return Revit.SmartBrowser.ExternalCommands.ExternalCommandPurgeFamily.ZALTEZAExecute(UiApp, ref message, elements);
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
