// Stand-in for the Revit API (Autodesk.Revit.DB): elements, categories and parameters held as plain data.
using System.Drawing;
using System.Globalization;

namespace Autodesk.Revit.DB;

public enum StorageType { None, Integer, Double, String, ElementId }
public enum CategoryType { Invalid, Model, Annotation }
public enum BuiltInParameter : long { INVALID = -1, UNIFORMAT_CODE = -1002500, OMNICLASS_CODE = -1002502 }

/// The API's value-like objects (ids): equal when of the same class and value.
public abstract class ApiValue<T>
{
    internal readonly T value;
    internal ApiValue(T value) { this.value = value; }
    public override bool Equals(object obj) => obj is ApiValue<T> o && o.GetType() == GetType() && Equals(o.value, value);
    public override int GetHashCode() => value.GetHashCode();
    public override string ToString() => value.ToString();
    public static bool operator ==(ApiValue<T> a, ApiValue<T> b) => a is null ? b is null : a.Equals(b);
    public static bool operator !=(ApiValue<T> a, ApiValue<T> b) => !(a == b);
}

public class ElementId : ApiValue<long>
{
    public static readonly ElementId InvalidElementId = new ElementId(-1L);
    public ElementId(long id) : base(id) { }
    public long Value => value;
    public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
}

public class ForgeTypeId : ApiValue<string>
{
    public ForgeTypeId(string typeId) : base(typeId ?? "") { }
}

public static class SpecTypeId
{
    public static class Reference
    {
        public static ForgeTypeId Material { get; } = new ForgeTypeId("autodesk.spec.reference:material-1.0.0");
    }
}

/// The API's read-only collections: enumerable copies.
public class ApiSet<T> : IEnumerable<T>
{
    readonly List<T> items;
    public ApiSet() : this(Enumerable.Empty<T>()) { }
    internal ApiSet(IEnumerable<T> items) { this.items = items.ToList(); }
    public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}

public class ElementSet : ApiSet<Element> { }
public class CategorySet : ApiSet<Category> { }

public class Element
{
    internal List<Parameter> parameters = new List<Parameter>();
    readonly string name;

    internal Element(Document document, ElementId id, string name) { Document = document; Id = id; this.name = name; }

    public Document Document { get; }
    public ElementId Id { get; }
    public string UniqueId => Document.EpisodeId + "-" + Id.Value.ToString("x8");
    public virtual Category Category => null;
    public virtual string Name => name;
    public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);
    public bool IsHidden(View view) => view.hidden.Contains(Id);

    internal void AddParameter(Parameter p)
    {
        parameters.RemoveAll(x => x.Definition.Name == p.Definition.Name);
        parameters.Add(p);
    }
}

public class ElementType : Element
{
    internal ElementType(Document document, ElementId id, string name) : base(document, id, name) { }
}

public class Family : Element
{
    internal Category category;
    internal Family(Document document, ElementId id, string name, Category category) : base(document, id, name) { this.category = category; }
    public Category FamilyCategory => category;

    public ISet<ElementId> GetFamilySymbolIds() =>
        new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id));
}

public class FamilySymbol : ElementType
{
    internal FamilySymbol(Document document, ElementId id, string name, Family family) : base(document, id, name) { Family = family; }
    public Family Family { get; }
    public string FamilyName => Family.Name;
    public override Category Category => Family.FamilyCategory;

    /// The stand-in draws the family and type names as the preview; an empty size has none.
    public Bitmap GetPreviewImage(Size size)
    {
        if (size.Width <= 0 || size.Height <= 0)
            return null;
        var bitmap = new Bitmap(size.Width, size.Height);
        using (var g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            g.DrawString(FamilyName + "\n" + Name, SystemFonts.DefaultFont, Brushes.Black, 2, 2);
        }
        return bitmap;
    }
}

public class FamilyInstance : Element
{
    internal FamilyInstance(Document document, ElementId id, FamilySymbol symbol) : base(document, id, symbol.Name) { Symbol = symbol; }
    public FamilySymbol Symbol { get; }
    public override Category Category => Symbol.Category;
    public override string Name => Symbol.Name;
}

public class View : Element
{
    internal HashSet<ElementId> hidden = new HashSet<ElementId>();
    internal View(Document document, ElementId id, string name) : base(document, id, name) { }

    public void HideElements(ICollection<ElementId> elementIds) { Document.EnsureModifiable(); hidden.UnionWith(elementIds); }
    public void UnhideElements(ICollection<ElementId> elementIds) { Document.EnsureModifiable(); hidden.ExceptWith(elementIds); }
}

public class Category
{
    internal List<Category> subCategories = new List<Category>();

    internal Category(ElementId id, string name, CategoryType type) { Id = id; Name = name; CategoryType = type; }

    public ElementId Id { get; }
    public string Name { get; }
    public CategoryType CategoryType { get; }
    public ApiSet<Category> SubCategories => new ApiSet<Category>(subCategories);
}

public class Settings
{
    readonly Document document;
    internal Settings(Document document) { this.document = document; }
    public ApiSet<Category> Categories => new ApiSet<Category>(document.categories);
}

public class Definition
{
    readonly StorageType storageType;
    internal Definition(string name, StorageType storageType) { Name = name; this.storageType = storageType; }
    public string Name { get; }

    /// The spec of the values: the stand-in's only element reference spec is the material one.
    public ForgeTypeId GetDataType() => storageType == StorageType.ElementId
        ? SpecTypeId.Reference.Material : new ForgeTypeId("autodesk.spec:" + storageType.ToString().ToLowerInvariant());
}

/// What element and family parameters share: name, storage, shared GUID and read-only flag (file extras).
public abstract class ApiParameter
{
    internal Guid guid;
    internal bool readOnly;

    internal ApiParameter(ElementId id, string name, StorageType type) { Id = id; Definition = new Definition(name, type); StorageType = type; }

    public ElementId Id { get; }
    public Definition Definition { get; }
    public StorageType StorageType { get; }
    public bool IsReadOnly => readOnly;
    public bool IsShared => guid != Guid.Empty;
    public Guid GUID => IsShared ? guid : throw new InvalidOperationException("The parameter is not a shared parameter.");
}

public class Parameter : ApiParameter
{
    internal readonly object value;

    internal Parameter(ElementId id, string name, StorageType type, object value) : base(id, name, type) { this.value = value; }

    public double AsDouble() => value is double d ? d : 0;
}

static class ValueFormat
{
    public static object Parse(StorageType type, string text)
    {
        if (text == null || (text.Length == 0 && type != StorageType.String))
            return null;
        return type switch
        {
            StorageType.Double => double.Parse(text, CultureInfo.InvariantCulture),
            StorageType.Integer => int.Parse(text, CultureInfo.InvariantCulture),
            StorageType.ElementId => new ElementId(long.Parse(text, CultureInfo.InvariantCulture)),
            StorageType.String => text,
            _ => null,
        };
    }

    public static string Write(object value) => value switch
    {
        null => "",
        double d => d.ToString("R", CultureInfo.InvariantCulture),
        int i => i.ToString(CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}

public class XYZ
{
    public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
    public double DistanceTo(XYZ p) => Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y) + (Z - p.Z) * (Z - p.Z));
    public bool IsAlmostEqualTo(XYZ p) => DistanceTo(p) <= 1e-9;
}

public abstract class Curve
{
    readonly XYZ start, end;
    internal Curve(XYZ start, XYZ end) { this.start = start; this.end = end; }

    public XYZ GetEndPoint(int index) => index switch
    {
        0 => start,
        1 => end,
        _ => throw new ArgumentOutOfRangeException(nameof(index)),
    };
}

public class Line : Curve
{
    Line(XYZ start, XYZ end) : base(start, end) { }

    public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) => endpoint1.DistanceTo(endpoint2) < 1e-9
        ? throw new ArgumentException("Curve length is too small.")
        : new Line(endpoint1, endpoint2);
}
