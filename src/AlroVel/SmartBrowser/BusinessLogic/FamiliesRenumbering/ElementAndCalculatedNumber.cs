/*
 * Empty generic class in the renumbering namespace, with no members.
 */
namespace AlroVel.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    public class ElementAndCalculatedNumber<T>
    {
    }
}
