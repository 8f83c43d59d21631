using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlroVel.ElementUtils;
public static class CollectorUtils
{
    /// <summary>
    /// Every element of the document whose class is the given type.
    /// </summary>
    public static List<Element> GetElementsOfCategoryClass(Document doc, Type type)
    {
        return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
    }
}
