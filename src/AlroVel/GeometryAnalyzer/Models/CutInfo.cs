/*
 * Holds no data; CollectPossibleCuts returns a list of these.
 */
namespace AlroVel.GeometryAnalyzer.Models
{
    public class CutInfo
    {
    }
}
