using Autodesk.Revit.UI;

namespace AlroVel.Common.Command
{
    /// <summary>
    /// A command that Core starts: Start(UIApplication) stores UiApp and hands the command to Core,
    /// which calls back the parameterless Start.
    /// </summary>
    public interface ICommandStart : IExternalCommand
    {
        UIApplication UiApp { get; set; }
        Result Start();
        Result Start(UIApplication UiApp);
    }
}
