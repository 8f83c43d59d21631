/*
 * Checks each failure message in a Revit transaction and rolls the transaction back on the first
 * one that has had three or more resolution attempts, or that is the CannotMakeTypeCB family
 * failure; otherwise processing continues.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace AlroVel.Revit.Extentions.Forms;

public class CantReplaceWarningSwallower : IFailuresPreprocessor
{
    public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
    {
        List<FailureResolutionType> resolutionsAttempted;


        IList<FailureMessageAccessor> failList = failuresAccessor.GetFailureMessages();

        foreach (FailureMessageAccessor fma in failList)
        {
            resolutionsAttempted = failuresAccessor.GetAttemptedResolutionTypes(fma);
            // The user sees the dialog only for this repeated-attempt case.
            if (resolutionsAttempted.Count >= 3)
            {
                // TaskDialog to User that can't remove Warning
                TaskDialog.Show("Error", "Cannot resolve failures - transaction will be rolled back.");
                return FailureProcessingResult.ProceedWithRollBack;
            }


            // This failure rolls back silently, with no dialog.
            if (fma.GetFailureDefinitionId() == BuiltInFailures.FamilyFailures.CannotMakeTypeCB)
                return FailureProcessingResult.ProceedWithRollBack;
        }
        // No failure was deleted or resolved here, so Revit handles the remaining messages itself.
        return FailureProcessingResult.Continue;
    }
}
