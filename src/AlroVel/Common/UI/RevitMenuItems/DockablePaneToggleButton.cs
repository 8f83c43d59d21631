/*
 * Pairs one dockable pane id with a wanted visibility. Nothing here reads the pane's current
 * state. ToggleState changes only through Toggle, and the pane follows it only when
 * ToggleDockVisibility is called.
 */
using Autodesk.Revit.UI;

namespace AlroVel.Common.UI.RevitMenuItems
{
    public enum ToggleStatus
    {
        VisibilityFalse,
        VisibilityTrue
    }

    /// <summary>
    /// Keeps the wanted visibility of a dockable pane; Toggle flips it and ToggleDockVisibility
    /// applies it to the pane.
    /// </summary>
    public class DockablePaneToggleButton
    {
        private readonly UIControlledApplication _application;
        private readonly DockablePaneId _paneId;

        public DockablePaneToggleButton(UIControlledApplication application, DockablePaneId paneId)
        {
            _application = application;
            _paneId = paneId;
        }

        /// <summary>
        /// Starts hidden, so a first Toggle followed by ToggleDockVisibility shows the pane.
        /// </summary>
        public ToggleStatus ToggleState { get; private set; } = ToggleStatus.VisibilityFalse;

        public void Toggle()
        {
            ToggleState = ToggleState == ToggleStatus.VisibilityTrue ? ToggleStatus.VisibilityFalse : ToggleStatus.VisibilityTrue;
        }

        public void ToggleDockVisibility()
        {
            // The pane is looked up by id on every call, not kept.
            var pane = _application.GetDockablePane(_paneId);
            if (ToggleState == ToggleStatus.VisibilityTrue)
                pane.Show();
            else
                pane.Hide();
        }
    }
}
