/*
 * Declares no members; CollectPossibleCuts takes it as its element.
 */
namespace AlroVel.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IParsedElement
    {
    }
}
