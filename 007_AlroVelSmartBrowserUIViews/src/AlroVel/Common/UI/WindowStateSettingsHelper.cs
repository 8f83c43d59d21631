using System.Windows;
using System.Windows.Media;

namespace AlroVel.Common.UI
{
    public static class WindowStateSettingsHelper
    {
        /// <summary>
        /// Puts the window's top left corner at the mouse, moved back as needed so the window stays
        /// inside the working area of the screen under the mouse. Call it once the window is loaded.
        /// </summary>
        public static void SetFormLocationByMouse(Window window)
        {
            var mouse = System.Windows.Forms.Control.MousePosition;
            var area = System.Windows.Forms.Screen.FromPoint(mouse).WorkingArea;
            // Screen coordinates are device pixels; the window is placed in device-independent units.
            var toWpf = PresentationSource.FromVisual(window)?.CompositionTarget?.TransformFromDevice ?? Matrix.Identity;
            var point = toWpf.Transform(new Point(mouse.X, mouse.Y));
            var topLeft = toWpf.Transform(new Point(area.Left, area.Top));
            var bottomRight = toWpf.Transform(new Point(area.Right, area.Bottom));

            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = Math.Max(topLeft.X, Math.Min(point.X, bottomRight.X - window.ActualWidth));
            window.Top = Math.Max(topLeft.Y, Math.Min(point.Y, bottomRight.Y - window.ActualHeight));
        }
    }
}
