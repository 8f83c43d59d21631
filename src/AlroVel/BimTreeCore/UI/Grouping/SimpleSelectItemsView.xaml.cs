/*
 * Code-behind for a view that calls Preloader.Load before building its XAML.
 */
using System.Windows.Controls;
using AlroVel.Wpf.Preload;

namespace AlroVel.BimTreeCore.UI.Grouping;

public partial class SimpleSelectItemsView
{
    public SimpleSelectItemsView()
    {
        Preloader.Load();
        InitializeComponent();
    }
}
