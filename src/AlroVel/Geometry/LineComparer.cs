/*
 * Lets hash-based collections use Revit lines as keys, with LineUtils.AreLinesEqual deciding
 * equality and the two end points' text deciding the hash.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AlroVel.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line x, Line y)
        {
            return LineUtils.AreLinesEqual(x, y);
        }

        public int GetHashCode(Line obj)
        {
            try
            {
                return (CurveUtils.GetEndPoint(obj, 0).ToString() + CurveUtils.GetEndPoint(obj, 1).ToString()).GetHashCode();
            }
            catch { }

            // If reading or formatting either end point throws, the line object's own hash is used
            // instead.
            return obj.GetHashCode();
        }
    }
}
