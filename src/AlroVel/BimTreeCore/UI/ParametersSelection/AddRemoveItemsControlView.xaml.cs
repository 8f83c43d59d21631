/*
 * Code-behind for a view that only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace AlroVel.BimTreeCore.UI.ParametersSelection;

public partial class AddRemoveItemsControlView
{
    public AddRemoveItemsControlView()
    {
        InitializeComponent();
    }
}
