/*
 * Constructs and discards one object of each listed type, which loads the assemblies behind them
 * and runs their constructors when Load is called.
 */
using AlroVel.Wpf.Extensions;
using AlroVel.Wpf.Styles;
using AlroVel.Wpf.Controls;
using AlroVel.Wpf.Common;

using Ac.WpfControls;

using AlroVel.TreeListViewControl.TreeListViewCustom;
using AlroVel.HelpWindow.ToolTipModlessWindow;

using Microsoft.Xaml.Behaviors.Media;

namespace AlroVel.Wpf.Preload
{
    public static class Preloader
    {
        public static void Load()
        {
            // Both namespaces declare a WpfStylesPreload, so each is fully qualified to avoid an
            // ambiguous name.
            new AlroVel.Wpf.Extensions.WpfStylesPreload();
            new AlroVel.Wpf.Styles.WpfStylesPreload();
            new AlroVel.Wpf.Controls.Preload();
            new AlroVel.Wpf.Common.Preload();

            new IntegerUpDown();

            new TextChangedBehavior();

            new HelpItem();

            new PlaySoundAction();
        }
    }
}
