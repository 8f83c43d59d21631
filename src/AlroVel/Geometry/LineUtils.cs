using Autodesk.Revit.DB;

namespace AlroVel.Geometry
{
    public static class LineUtils
    {
        /// <summary>
        /// Equal when start matches start and end matches end, so a reversed line is another
        /// line (as LineComparer's hash, which follows the endpoint order, requires).
        /// </summary>
        public static bool AreLinesEqual(Line first, Line second)
        {
            return CurveUtils.GetEndPoint(first, 0).IsAlmostEqualTo(CurveUtils.GetEndPoint(second, 0))
                && CurveUtils.GetEndPoint(first, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(second, 1));
        }
    }
}
