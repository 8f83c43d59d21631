/*
 * Exercises library helpers on small inputs. It covers the recursive filter converter with rules
 * keyed to dictionary entries, and element providers and inserted-element bookkeeping on a model
 * read from a temporary file. It also covers line and category equality and the recognizers for
 * calculated-parameter guids.
 */
using AlroVel.BimCore.Services.ElementProviders;
using AlroVel.Common.Filtering.Implementations;
using AlroVel.Common.Filtering.Interfaces;
using AlroVel.Common.Filtering.Model;
using AlroVel.CommonControls.Filtering.Implementations.Persistance;
using AlroVel.CommonControls.Filtering.Implementations.RecursiveFilter.Model;
using AlroVel.ElementExtentions.StorageClasses;
using AlroVel.Geometry;
using AlroVel.Revit.Extentions.Common.Controls.SortMarkClasses.HellperClasses;
using AlroVel.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
using Autodesk.Revit.DB;
using Xunit;
using Item = System.Collections.Generic.Dictionary<string, object>;
using Converter = AlroVel.CommonControls.Filtering.Implementations.RecursiveFilter.Model.RecursiveFilteringRulesConverterToFilter<System.Collections.Generic.Dictionary<string, object>, string>;

namespace AlroVel.SmartBrowser.Tests;

public class LibraryCallsTests
{
    /// <summary>
    /// This filter source reads the named key of a dictionary element and gives null when the key
    /// is absent.
    /// </summary>
    private class ByKey : IFilterBy<Item, string, object>
    {
        public ByKey(string name) => Name = name;
        public string Name { get; }
        public object GetValue(Item element) => element.TryGetValue(Name, out var v) ? v : null;
    }

    /// <summary>
    /// These are the only filter names the converter can resolve; a rule naming anything else finds
    /// no match here.
    /// </summary>
    private static readonly List<IFilterBy<Item, string, object>> Available = new() { new ByKey("Category"), new ByKey("Width") };

    private static PersistedFilterRule Rule(string name, string value) => new() { FilterName = name, Value = value };

    private static Item Element(string category, double width) => new() { ["Category"] = category, ["Width"] = width };

    private static Document OpenModel()
    {
        // Each call writes and opens a new uniquely named file, so no two tests share a document.
        // The ids 100, 101, 102, 200 and 201 are the ones the tests below look up.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
        File.WriteAllLines(path, new[]
        {
            "Document|Project|2023",
            "Category|-2000023|Doors|Model",
            "Family|100|Single Door|-2000023",
            "FamilySymbol|101|900x2100|100",
            "FamilySymbol|102|1000x2100|100",
            "FamilyInstance|200|101",
            "FamilyInstance|201|102",
        });
        return new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(path);
    }

    [Fact]
    public void RecursiveFilter_CombinesLevels_SkipsUnknownRules()
    {
        // The top level is an And over Category equal to Doors, an unknown rule the converter
        // skips, and a nested Or of Width 0.9 or 1.2. Doors at 0.9 passes, Doors at 1.0 fails the
        // Or, and Windows at 0.9 fails the category.
        var model = new RecursiveFilterSetModel
        {
            BooleanOperation = FilterBooleanOperation.And,
            Filters = { Rule("Category", "Doors"), Rule("NoSuchFilter", "x") },
            RecursiveSets =
            {
                new RecursiveFilterSetModel
                {
                    BooleanOperation = FilterBooleanOperation.Or,
                    Filters = { Rule("Width", "0.9"), Rule("Width", "1.2") },
                },
            },
        };

        var filter = Converter.ConstructRecursiveFilter(model, Available);

        Assert.True(filter.Filter(Element("Doors", 0.9)));
        Assert.False(filter.Filter(Element("Doors", 1.0)));
        Assert.False(filter.Filter(Element("Windows", 0.9)));
    }

    [Fact]
    public void RecursiveFilter_FailingLevel_BecomesEmptyFilter()
    {
        // A null Filters list makes this level fail to build, and the converter returns an
        // EmptyFilter instead of throwing.
        var failing = new RecursiveFilterSetModel { Filters = null };
        Assert.IsType<EmptyFilter<Item>>(Converter.ConstructRecursiveFilter(failing, Available));

        // The failed sub-set still joins its Or level and lets everything through it.
        var model = new RecursiveFilterSetModel
        {
            BooleanOperation = FilterBooleanOperation.Or,
            Filters = { Rule("Width", "5") },
            RecursiveSets = { failing },
        };
        // Width 5 does not match 0.9, so the element passes only through the failed sub-set; the
        // same Or without that sub-set rejects it.
        Assert.True(Converter.ConstructRecursiveFilter(model, Available).Filter(Element("Windows", 0.9)));
        Assert.False(Converter.ConstructRecursiveFilter(new RecursiveFilterSetModel
        {
            BooleanOperation = FilterBooleanOperation.Or,
            Filters = { Rule("Width", "5") },
        }, Available).Filter(Element("Windows", 0.9)));
    }

    [Fact]
    public void ElementsProviderOfType_ReturnsElementsOfTheClass()
    {
        var doc = OpenModel();

        var symbols = new ElementsProviderOfType(typeof(FamilySymbol)).Provide(doc);
        var families = new ElementsProviderOfType(typeof(Family)).Provide(doc);

        // The ids are sorted because the provider's order is not asserted. The family and the
        // instances stay out of the symbol list, and the symbols stay out of the family list.
        Assert.Equal(new long[] { 101, 102 }, symbols.Select(e => e.Id.Value).OrderBy(v => v));
        Assert.Equal(new long[] { 100 }, families.Select(e => e.Id.Value));
    }

    [Fact]
    public void LineComparer_EqualLines_NotReversedOnes()
    {
        var comparer = new LineComparer();
        var line = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 2, 0));
        var same = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 2, 0));
        var reversed = Line.CreateBound(new XYZ(1, 2, 0), new XYZ(0, 0, 0));

        // Lines with the same endpoints in the same order are equal and hash alike. The same
        // segment drawn the other way is a different line, so Distinct keeps two of the three.
        Assert.True(comparer.Equals(line, same));
        Assert.Equal(comparer.GetHashCode(line), comparer.GetHashCode(same));
        Assert.False(comparer.Equals(line, reversed));
        Assert.Equal(2, new[] { line, same, reversed }.Distinct(comparer).Count());
    }

    [Fact]
    public void CategoryNameAndId_EqualByIdOnly()
    {
        var doors = new CategoryNameAndId("Doors", -2000023);

        // Equality and hashing go by id alone: another name with id -2000023 is equal, the same
        // name with another id is not, null is unequal, and Distinct leaves one.
        Assert.Equal(doors, new CategoryNameAndId("Türen", -2000023));
        Assert.NotEqual(doors, new CategoryNameAndId("Doors", -2000014));
        Assert.False(doors.Equals(null));
        Assert.Single(new[] { doors, new CategoryNameAndId("Other", -2000023) }.Distinct());
    }

    [Fact]
    public void InsertedElementData_AddAndDelete()
    {
        var doc = OpenModel();
        Element host = doc.GetElement(new ElementId(200)), first = doc.GetElement(new ElementId(201));
        var data = new InsertedElementData();
        // The first item pairs 200 with 201, and the second pairs 201 with 200. Deleting 101,
        // which is in neither pair, keeps both; deleting 201 removes only the item where it came
        // second.
        data.AddItem(host, first);
        var second = data.AddItem(first, host);

        data.Delete(doc.GetElement(new ElementId(101)));
        Assert.Equal(2, data.Items.Count);

        data.Delete(first);
        Assert.Equal(new[] { second }, data.Items);
    }

    [Fact]
    public void AdditionalCalculatedParamInfoUtils_RecognizeTheirGuids()
    {
        var byConfig = AdditionalCalculatedParamInfoUtils.ConstructByConfigurationParamInfo().Uid;
        var shared = AdditionalCalculatedParamInfoUtils.ConstructCreateSharedParamParamInfo().Uid;
        var sortMark = AdditionalCalculatedParamInfoUtils.ConstructSortMarkNumberParameterData().Uid;

        // Each recognizer accepts only its own constructed Uid. The lower-cased by-configuration
        // Uid fails, so the match is case-sensitive; null gives false without throwing, and the
        // sort-mark Uid is not taken as the shared-parameter one.
        Assert.True(byConfig.IsByConfigParam());
        Assert.True(shared.IsCreateSharedParamGuid());
        Assert.True(sortMark.IsCalculatedSortMarkParamGuid());
        Assert.False(byConfig.ToLowerInvariant().IsByConfigParam());
        Assert.False(((string)null).IsCalculatedSortMarkParamGuid());
        Assert.False(sortMark.IsCreateSharedParamGuid());
    }
}
