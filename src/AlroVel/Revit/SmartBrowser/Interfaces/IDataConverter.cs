using System.Data;
using System.Windows.Forms;

namespace AlroVel.Revit.SmartBrowser.Interfaces
{
    /// <summary>
    /// Turns a grid's data into a table for export.
    /// </summary>
    public interface IDataConverter
    {
        DataTable GetData(DataGridView dataGridView);
    }
}
