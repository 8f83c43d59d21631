/*
 * Empty class in the renumbering namespace, with no members and no state.
 */
namespace AlroVel.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    public class NumberingResult
    {
    }
}
