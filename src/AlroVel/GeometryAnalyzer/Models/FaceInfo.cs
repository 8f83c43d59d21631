/*
 * Holds no data; CollectPossibleCuts takes a list of these.
 */
namespace AlroVel.GeometryAnalyzer.Models
{
    public class FaceInfo
    {
    }
}
