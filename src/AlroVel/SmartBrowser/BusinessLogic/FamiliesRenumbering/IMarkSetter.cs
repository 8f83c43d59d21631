/*
 * Defines a contract for writing calculated element marks into a given mark parameter and
 * returning a numbering result, with a settable grid and progress-reporting service.
 */
using System.Windows.Forms;
using AlroVel.CommonControls.UI.Progress;
using AlroVel.SmartBrowser.Models.FamilyLibrary;

namespace AlroVel.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    public interface IMarkSetter
    {
        DataGridView DataGridView { get; set; }
        IProgressReportService ProgressDialogService { get; set; }
        NumberingResult WriteCalculatedMarks(ParameterData markParameter, ElementRenumbererResult<ElementAndCalculatedNumber<oType>> calculatedMarksResult);

    }
}
