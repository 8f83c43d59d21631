using AlroVel.Common.Command;
using AlroVel.SmartBrowser.Models;
using Autodesk.Revit.UI;

namespace AlroVel.SmartBrowser
{
    /// <summary>
    /// Runs the commands and holds the edition the add-in started in.
    /// </summary>
    public class Core
    {
        public static SmartBrowserType SmartBrowserVersion { get; set; } = SmartBrowserType.FamilyBrowserClassicRevit;

        public Result Result { get; private set; } = Result.Failed;

        public void Start(ICommandStart command)
        {
            Result = command.Start();
        }
    }
}
