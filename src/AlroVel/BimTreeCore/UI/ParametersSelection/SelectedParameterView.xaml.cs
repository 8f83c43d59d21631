/*
 * Code-behind for a view with two DataGrids. Both grids' preview key presses are passed to the
 * SelectRowByKeyPress extension.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using AlroVel.Common.ExtensionMethods;

namespace AlroVel.BimTreeCore.UI.ParametersSelection;

public partial class SelectedParameterView
{
    public SelectedParameterView()
    {
        InitializeComponent();
    }

    private void AvailableParametersDatagrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Any exception from the key-based row selection is swallowed, so a failed lookup leaves
        // the selection as it was and never escapes the key handler.
        try
        {
            (sender as DataGrid)?.SelectRowByKeyPress(e.Key);
        }
        catch (Exception)
        {
        }
    }
    private void SelectedParametersDatagrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        try
        {
            (sender as DataGrid)?.SelectRowByKeyPress(e.Key);
        }
        catch (Exception)
        {
        }
    }
}
