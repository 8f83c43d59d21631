/*
 * Declares no members, so any class can implement it without adding code.
 */
namespace AlroVel.CommonControls.UI.Progress
{
    public interface IProgressReportService
    {
    }
}
