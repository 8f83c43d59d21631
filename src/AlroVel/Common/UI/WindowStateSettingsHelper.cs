using System.Windows;
using System.Windows.Media;

namespace AlroVel.Common.UI
{
    public static class WindowStateSettingsHelper
    {
        /// <summary>
        /// Puts the window's top left corner at the mouse. Call it once the window is loaded.
        /// </summary>
        public static void SetFormLocationByMouse(Window window)
        {
            var mouse = System.Windows.Forms.Control.MousePosition;
            // Screen coordinates are device pixels; the window is placed in device-independent units.
            var toWpf = PresentationSource.FromVisual(window)?.CompositionTarget?.TransformFromDevice ?? Matrix.Identity;
            var point = toWpf.Transform(new Point(mouse.X, mouse.Y));

            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = point.X;
            window.Top = point.Y;
        }
    }
}
