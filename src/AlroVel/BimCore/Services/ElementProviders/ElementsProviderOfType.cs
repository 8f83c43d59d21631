/*
 * Keeps a Type given at construction and, for any Revit Document, returns the element list that
 * CollectorUtils.GetElementsOfCategoryClass yields for that type.
 */
using AlroVel.Common.ValueProviders.Interfaces;
using AlroVel.ElementUtils;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace AlroVel.BimCore.Services.ElementProviders;
public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
{

    Type _type;
    public ElementsProviderOfType(Type type)
    {
        _type = type;
    }

    /// <summary>
    /// Each call queries the document again, because this class stores no results between calls.
    /// </summary>
    public List<Element> Provide(Document doc)
    {
        return CollectorUtils.GetElementsOfCategoryClass(doc, _type);
    }
}
