using Autodesk.Revit.DB;

namespace AlroVel.ElementExtentions.StorageClasses
{
    /// <summary>
    /// An element inserted for (hosted by, placed at) a related element.
    /// </summary>
    public class InsertedElementDataItem
    {
        public Element RelatedElement;
        public Element InsertedElement;
    }
}
