using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace AlroVel.Common.ExtensionMethods
{
    public static class DataGridExtensions
    {
        /// <summary>
        /// Selects, and scrolls to, the first row whose first column text starts with the letter or
        /// digit of the pressed key. Other keys change nothing.
        /// </summary>
        public static void SelectRowByKeyPress(this DataGrid dataGrid, Key key)
        {
            var keyText = KeyText(key);
            if (keyText == null || dataGrid.Columns.Count == 0)
                return;

            var column = dataGrid.Columns[0];
            foreach (var item in dataGrid.Items)
            {
                var cellText = CellText(column, item);
                if (cellText != null && cellText.StartsWith(keyText, StringComparison.CurrentCultureIgnoreCase))
                {
                    dataGrid.SelectedItem = item;
                    dataGrid.ScrollIntoView(item);
                    return;
                }
            }
        }

        private static string? KeyText(Key key)
        {
            if (key >= Key.A && key <= Key.Z)
                return ((char)('A' + (key - Key.A))).ToString();
            if (key >= Key.D0 && key <= Key.D9)
                return ((char)('0' + (key - Key.D0))).ToString();
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return ((char)('0' + (key - Key.NumPad0))).ToString();
            return null;
        }

        /// <summary>
        /// Reads the bound property of a bound column, so rows not yet generated are searched too;
        /// other columns give the text of their generated cell.
        /// </summary>
        private static string? CellText(DataGridColumn column, object item)
        {
            if (column is DataGridBoundColumn { Binding: Binding { Path: { } path } } && !string.IsNullOrEmpty(path.Path))
                return item?.GetType().GetProperty(path.Path)?.GetValue(item)?.ToString();
            return (column.GetCellContent(item) as TextBlock)?.Text;
        }
    }
}
