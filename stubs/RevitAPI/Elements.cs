// Stand-in for the Revit API (Autodesk.Revit.DB): elements, categories and parameters held as plain data.
using System.Drawing;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public enum StorageType { None, Integer, Double, String, ElementId }
    public enum CategoryType { Invalid, Model, Annotation, Internal, AnalyticalModel }

    public enum BuiltInCategory : long
    {
        INVALID = -1, OST_Windows = -2000014, OST_Doors = -2000023, OST_Furniture = -2000080,
        OST_GenericAnnotation = -2000150, OST_GenericModel = -2000151,
    }

    public enum BuiltInParameter : long
    {
        INVALID = -1, ALL_MODEL_TYPE_NAME = -1002002, ALL_MODEL_FAMILY_NAME = -1002003,
        SYMBOL_NAME_PARAM = -1002001, ALL_MODEL_MARK = -1001203, ALL_MODEL_DESCRIPTION = -1002102,
        UNIFORMAT_CODE = -1002500, OMNICLASS_CODE = -1002502,
    }

    public class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);
        public ElementId(long id) { Value = id; }
        public ElementId(int id) { Value = id; }
        public ElementId(BuiltInCategory category) { Value = (long)category; }
        public long Value { get; }
        public int IntegerValue => (int)Value;
        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(ElementId other) => Value.CompareTo(other?.Value ?? long.MinValue);
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class Element
    {
        internal string name;
        internal List<Parameter> parameters = new List<Parameter>();

        internal Element(Document document, ElementId id, string name)
        {
            Document = document;
            Id = id;
            this.name = name;
        }

        public Document Document { get; }
        public ElementId Id { get; }
        public string UniqueId => Document.EpisodeId + "-" + Id.Value.ToString("x8");
        public virtual Category Category => null;

        public virtual string Name
        {
            get => name;
            set { Document.EnsureModifiable(); name = value; }
        }

        public ParameterSet Parameters => new ParameterSet { items = parameters.ToList() };
        public Parameter LookupParameter(string name) => parameters.FirstOrDefault(p => p.Definition.Name == name);

        /// Names and computed values are read-only; the others are the element's parameters of the Revit name.
        public Parameter get_Parameter(BuiltInParameter parameterId) => parameterId switch
        {
            BuiltInParameter.ALL_MODEL_TYPE_NAME or BuiltInParameter.SYMBOL_NAME_PARAM when this is ElementType => Computed(parameterId, "Type Name", Name),
            BuiltInParameter.ALL_MODEL_FAMILY_NAME when this is FamilySymbol s => Computed(parameterId, "Family Name", s.FamilyName),
            BuiltInParameter.ALL_MODEL_MARK => LookupParameter("Mark"),
            BuiltInParameter.ALL_MODEL_DESCRIPTION => LookupParameter("Description"),
            BuiltInParameter.UNIFORMAT_CODE => LookupParameter("Assembly Code"),
            BuiltInParameter.OMNICLASS_CODE => LookupParameter("OmniClass Number"),
            _ => null,
        };

        Parameter Computed(BuiltInParameter bip, string name, string value) =>
            new Parameter(this, new ElementId((long)bip), name, StorageType.String, value) { readOnly = true };

        public virtual ElementId GetTypeId() => ElementId.InvalidElementId;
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
        public override string Name { get => Symbol.Name; set => Symbol.Name = value; }
        public override ElementId GetTypeId() => Symbol.Id;
    }

    public class View : Element
    {
        internal HashSet<ElementId> hidden = new HashSet<ElementId>();
        internal View(Document document, ElementId id, string name) : base(document, id, name) { }

        public void HideElements(ICollection<ElementId> elementIds)
        {
            Document.EnsureModifiable();
            foreach (var id in elementIds)
                hidden.Add(id);
        }

        public void UnhideElements(ICollection<ElementId> elementIds)
        {
            Document.EnsureModifiable();
            foreach (var id in elementIds)
                hidden.Remove(id);
        }
    }

    public class Category
    {
        internal Category(ElementId id, string name, CategoryType type, Category parent)
        {
            Id = id;
            Name = name;
            CategoryType = type;
            Parent = parent;
        }

        public ElementId Id { get; }
        public string Name { get; }
        public CategoryType CategoryType { get; }
        public Category Parent { get; }
        internal List<Category> subCategories = new List<Category>();
        public CategoryNameMap SubCategories => new CategoryNameMap { items = subCategories.ToList() };
    }

    /// The read-only collections of the API: enumerable, with Size.
    public abstract class ApiSet<T> : IEnumerable<T>
    {
        internal List<T> items = new List<T>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CategoryNameMap : ApiSet<Category>
    {
        public Category get_Item(string name) => items.FirstOrDefault(c => c.Name == name);
    }

    public class Categories : CategoryNameMap { }

    public class Settings
    {
        readonly Document document;
        internal Settings(Document document) { this.document = document; }
        public Categories Categories => new Categories { items = document.categories.ToList() };
    }

    public class Definition
    {
        private readonly StorageType _storageType;
        internal Definition(string name, StorageType storageType) { Name = name; _storageType = storageType; }
        public string Name { get; }
        /// The spec of the values: the stand-in's only element reference spec is the material one.
        public ForgeTypeId GetDataType() => _storageType == StorageType.ElementId
            ? SpecTypeId.Reference.Material : new ForgeTypeId("autodesk.spec:" + _storageType.ToString().ToLowerInvariant());
    }

    public class Parameter
    {
        internal object value;
        internal bool readOnly;
        internal Guid guid;

        internal Parameter(Element element, ElementId id, string name, StorageType storageType, object value)
        {
            Element = element;
            Id = id;
            Definition = new Definition(name, storageType);
            StorageType = storageType;
            this.value = value;
        }

        public Element Element { get; }
        public ElementId Id { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly => readOnly;
        public bool IsShared => guid != Guid.Empty;
        public Guid GUID => IsShared ? guid : throw new InvalidOperationException("The parameter is not a shared parameter.");
        public bool HasValue => value != null;

        public string AsString() => StorageType == StorageType.String ? value as string : null;
        public double AsDouble() => value is double d ? d : 0;
        public int AsInteger() => value is int i ? i : 0;
        public ElementId AsElementId() => value as ElementId ?? ElementId.InvalidElementId;
        public string AsValueString() => ValueFormat.ToText(Element.Document, value);

        public bool Set(string v) => Assign(StorageType.String, v);
        public bool Set(double v) => Assign(StorageType.Double, v);
        public bool Set(int v) => Assign(StorageType.Integer, v);
        public bool Set(ElementId v) => Assign(StorageType.ElementId, v);

        bool Assign(StorageType type, object v)
        {
            Element.Document.EnsureModifiable();
            if (readOnly || type != StorageType)
                return false;
            value = v;
            return true;
        }
    }

    public class ParameterSet : ApiSet<Parameter> { }

    static class ValueFormat
    {
        public static object Parse(StorageType type, string text)
        {
            if (text == null || (text.Length == 0 && type != StorageType.String))
                return null;
            switch (type)
            {
                case StorageType.Double: return double.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.Integer: return int.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.ElementId: return new ElementId(long.Parse(text, CultureInfo.InvariantCulture));
                case StorageType.String: return text;
                default: return null;
            }
        }

        public static string Write(object value) => value switch
        {
            null => "",
            double d => d.ToString("R", CultureInfo.InvariantCulture),
            int i => i.ToString(CultureInfo.InvariantCulture),
            _ => value.ToString(),
        };

        public static string ToText(Document doc, object value) =>
            value is ElementId id ? doc.GetElement(id)?.Name : value == null ? null : Write(value);
    }

    public class ElementSet : ApiSet<Element>
    {
        public bool Insert(Element element) => !items.Contains(element) && Add(element);
        bool Add(Element element) { items.Add(element); return true; }
    }

    public class CategorySet : ApiSet<Category>
    {
        public bool Insert(Category category) => !items.Contains(category) && Add(category);
        bool Add(Category category) { items.Add(category); return true; }
    }

    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId(string typeId) { TypeId = typeId ?? ""; }
        public string TypeId { get; }
        public bool Equals(ForgeTypeId other) => other is not null && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static class SpecTypeId
    {
        public static class Reference
        {
            public static ForgeTypeId Material { get; } = new ForgeTypeId("autodesk.spec.reference:material-1.0.0");
        }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double DistanceTo(XYZ p) => Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y) + (Z - p.Z) * (Z - p.Z));
        public bool IsAlmostEqualTo(XYZ p) => IsAlmostEqualTo(p, 1e-9);
        public bool IsAlmostEqualTo(XYZ p, double tolerance) => DistanceTo(p) <= tolerance;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F9}, {1:F9}, {2:F9})", X, Y, Z);
    }

    public abstract class Curve
    {
        internal readonly XYZ start, end;
        internal Curve(XYZ start, XYZ end) { this.start = start; this.end = end; }

        public XYZ GetEndPoint(int index) => index switch
        {
            0 => start,
            1 => end,
            _ => throw new ArgumentOutOfRangeException(nameof(index), "The index must be 0 or 1."),
        };

        public double Length => start.DistanceTo(end);
    }

    public class Line : Curve
    {
        Line(XYZ start, XYZ end) : base(start, end) { }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            if (endpoint1.DistanceTo(endpoint2) < 1e-9)
                throw new ArgumentException("The points are too close: the curve length is too small.");
            return new Line(endpoint1, endpoint2);
        }
    }
}
