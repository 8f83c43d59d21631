/*
 * Creating an instance, directly or through Load, runs the WPF preloader.
 */
namespace AlroVel.SmartBrowser.Wpf.Styles;

public class SmartBrowserWpfStylesHack
{
    public SmartBrowserWpfStylesHack()
    {
        AlroVel.Wpf.Preload.Preloader.Load();
    }

    /// <summary>
    /// Loads the Styles assembly.
    /// </summary>
    public static void Load()
    {
        // The new instance is discarded; only its constructor's side effect matters.
        new SmartBrowserWpfStylesHack();
    }
}
