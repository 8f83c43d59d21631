/*
 * Code-behind for a UserControl that only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace AlroVel.BimTreeCore.UI.ParametersSelection;

public partial class OrderItemsControlHorizontalView : UserControl
{
    public OrderItemsControlHorizontalView()
    {
        InitializeComponent();
    }
}
