/*
 * Checks browser view-model logic that needs no WPF types. The tests cover FamiliesTreeViewModel
 * grouping and selection, GraphicalAnalysisViewModel statistics over family files, and
 * LibraryTreeViewModel grouping of configured libraries. They also cover QuickHideCategories
 * hiding and showing categories in a view, and FamiliesLoader loading checked types through
 * ActionExecutor. Family builds an oFamily whose oType entries are each given that family as their
 * owner.
 */
using System.IO;
using AlroVel.BimTreeCore.UI.QuickHide;
using AlroVel.Common.Excecutors.Implementations;
using AlroVel.SmartBrowser.BusinessLogic.FamiliesLoading;
using AlroVel.SmartBrowser.BusinessLogic.SmartBrowserViewModelsProviders;
using AlroVel.SmartBrowser.DAL;
using AlroVel.SmartBrowser.Models;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.SmartBrowser.UI.ViewModels.Browser;
using AlroVel.SmartBrowser.UI.ViewModels.Browser.BrowserTreeOrganizer;
using AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel;
using Autodesk.Revit.DB;
using Xunit;

namespace AlroVel.SmartBrowser.Tests
{
    /// <summary>
    /// The browser's view model logic that needs no WPF type.
    /// </summary>
    public class ViewModelTests
    {
        /// <summary>
        /// Each oType is given its owning family, so a type object carries a reference back to it.
        /// </summary>
        private static oFamily Family(string name, string category, string path = null, params string[] types)
        {
            var family = new oFamily { FamilyName = name, CategoryName = category, Path = path };
            family.Types.AddRange(types.Select(t => new oType { Name = t, Family = family }));
            return family;
        }

        [Fact]
        public void FamiliesAreGroupedByCategoryAndSelectingOneListsItsTypes()
        {
            var tree = new FamiliesTreeViewModel();
            // Window B is listed before window A, and one family has no category, to exercise
            // sorting and the empty group.
            tree.Load(new[] { Family("Window B", "Windows"), Family("Door", "Doors", null, "900", "1000"),
                Family("window A", "Windows"), Family("Loose", null) });

            // A null category lands in a group named with the empty string, which sorts first.
            // Family names are ordered with window A ahead of Window B, so lowercase does not sort
            // after uppercase here.
            Assert.Equal(new[] { "", "Doors", "Windows" }, tree.Categories.Select(c => c.Name));
            Assert.Equal(new[] { "window A", "Window B" }, tree.Categories[2].Families.Select(f => f.FamilyName));

            // Selecting a family node sets SelectedFamily and lists its types in the order they
            // were given.
            tree.Categories[1].Families[0].IsSelected = true;
            Assert.Equal("Door", tree.SelectedFamily.FamilyName);
            Assert.Equal(new[] { "900", "1000" }, tree.SelectedFamilyTypes.Select(t => t.Name));

            // Loading another library drops the choice.
            tree.Load(new[] { Family("Desk", "Furniture") });
            Assert.Null(tree.SelectedFamily);
            Assert.Empty(tree.SelectedFamilyTypes);
        }

        [Fact]
        public void AnalysisSharesFamiliesOutByCategoryAndRanksTheLargestFiles()
        {
            var folder = FamilyModel.Folder();
            string FileOf(string name, int bytes)
            {
                var path = Path.Combine(folder, name + ".rfa");
                // The files are zero-filled because only their lengths matter for ranking.
                File.WriteAllBytes(path, new byte[bytes]);
                return path;
            }

            // Gone has a path but no file on disk.
            var analysis = new GraphicalAnalysisViewModel(new[]
            {
                Family("Small", "Doors", FileOf("Small", 100)), Family("Big", "Windows", FileOf("Big", 5000)),
                Family("Mid", "Doors", FileOf("Mid", 2048)), Family("Gone", "Doors", Path.Combine(folder, "Gone.rfa")),
            });

            Assert.Equal(new[] { "Doors", "Windows" }, analysis.FamiliesPerCategory.Select(c => c.CategoryName));
            Assert.Equal(new[] { 3, 1 }, analysis.FamiliesPerCategory.Select(c => c.Count));
            // Gone still counts toward Doors: 3 of 4 families gives 75 percent.
            Assert.Equal(75.0, analysis.FamiliesPerCategory[0].Percent, 6);
            // A family whose file is missing has no size to rank.
            Assert.Equal(new[] { "Big", "Mid", "Small" }, analysis.LargestFamilies.Select(f => f.FamilyName));
            // Ranked by size, largest first: 5000, 2048, 100 bytes. Mid's entry keeps its 2048
            // bytes.
            Assert.Equal(2048, analysis.LargestFamilies[1].Bytes);

            // Twelve families, each with a file of 1 to 12 bytes, check that the list holds
            // exactly LargestFamiliesCount entries.
            var many = Enumerable.Range(1, 12).Select(i => Family("F" + i, "Doors", FileOf("F" + i, i))).ToList();
            Assert.Equal(GraphicalAnalysisViewModel.LargestFamiliesCount, new GraphicalAnalysisViewModel(many).LargestFamilies.Count);
        }

        [Fact]
        public void LibraryTreeGroupsTheLibrariesByStorageAndSelectsTheChosenOne()
        {
            var folder = FamilyModel.Folder();
            // Three repositories use separate XML files in the temp folder. Only the local one has
            // libraries saved; location.xml and company.xml are never written.
            var local = new XmlRepository<BrowserLibrariesConfiguration>(() => Path.Combine(folder, "libraries.xml"));
            var families = Path.Combine(folder, "families.xml");
            File.WriteAllText(families, "<Library />");
            // A and B share one LocalXml file. C is WorksharedRevit and has no storage location.
            local.Save(new BrowserLibrariesConfiguration
            {
                AvailableLibraries =
                {
                    new LibraryLocation { ID = "a", Name = "A", StorageType = LibraryStorageType.LocalXml, StorageLocation = families },
                    new LibraryLocation { ID = "b", Name = "B", StorageType = LibraryStorageType.LocalXml, StorageLocation = families },
                    new LibraryLocation { ID = "c", Name = "C", StorageType = LibraryStorageType.WorksharedRevit },
                }
            });
            var provider = new SmartBrowserLibraresConfigurationProvider(SmartBrowserType.FamilyBrowserClassicRevit,
                new XmlRepository<BrowserLibraryLocation>(() => Path.Combine(folder, "location.xml")), local,
                new XmlRepository<BrowserLibrariesConfiguration>(() => Path.Combine(folder, "company.xml")));

            var tree = new LibraryTreeViewModel(provider);
            // Libraries are grouped by storage type, one group each, with A and B under LocalXml
            // in saved order.
            Assert.Equal(new[] { LibraryStorageType.LocalXml, LibraryStorageType.WorksharedRevit }, tree.Storages.Select(s => s.StorageType).ToArray());
            Assert.Equal(new[] { "A", "B" }, tree.Storages[0].Libraries.Select(l => l.Name));

            // B shares A's file, so getting B back shows the choice is not resolved by file path
            // alone.
            tree.SetActiveLibraryLocation(tree.Storages[0].Libraries[1]);
            Assert.Equal("B", tree.SelectedLibrary.Name);
        }

        [Fact]
        public void QuickHideListsTheViewsCategoriesAndHidesOrShowsThem()
        {
            var uiApp = FamilyModel.Open(Path.Combine(FamilyModel.Folder(), "p.rvt"), "Document|Project|2023",
                "Category|-2000023|Doors|Model", "Category|-2000014|Windows|Model",
                "Family|100|Door|-2000023", "FamilySymbol|101|900|100", "Family|110|Window|-2000014", "FamilySymbol|111|A|110",
                "FamilyInstance|200|101", "FamilyInstance|201|101", "FamilyInstance|210|111", "View|300|Level 1|210");
            var document = uiApp.ActiveUIDocument.Document;
            var view = document.ActiveView;

            var items = QuickHideCategories.ForView(document, view);
            Assert.Equal(new[] { "Doors", "Windows" }, items.Select(i => i.Name));
            // Doors start visible and Windows hidden in the active view. The Doors item gathers
            // both door instances, 200 and 201.
            Assert.Equal(new[] { true, false }, items.Select(i => i.IsVisible));
            Assert.Equal(2, items[0].ElementIds.Count);

            // Visibility is set per category, and a fresh ForView reads the new state back from
            // the view.
            QuickHideCategories.SetVisibility(document, view, items[0], false);
            QuickHideCategories.SetVisibility(document, view, items[1], true);
            Assert.Equal(new[] { false, true }, QuickHideCategories.ForView(document, view).Select(i => i.IsVisible));
        }

        [Fact]
        public void LoadPutsTheFamiliesOfTheCheckedTypesIntoTheActiveDocument()
        {
            var folder = FamilyModel.Folder();
            // Two family files, each with types 900 and 1000. The project starts with neither.
            foreach (var name in new[] { "Door", "Window" })
                File.WriteAllLines(Path.Combine(folder, name + ".rfa"), new[] { "Document|Family|2023",
                    "Category|-2000023|Doors|Model", "FamilyType|900", "FamilyType|1000" });
            var uiApp = FamilyModel.Open(Path.Combine(folder, "p.rvt"), "Document|Project|2023");
            var tree = new FamiliesTreeViewModel();
            tree.Load(new[] { Family("Door", "Doors", Path.Combine(folder, "Door.rfa"), "900", "1000"),
                Family("Window", "Doors", Path.Combine(folder, "Window.rfa"), "900") });
            // Only Door's type 1000 is checked; no Window type is selected.
            tree.Categories[0].Families[0].IsSelected = true;
            tree.SelectedFamilyTypes[1].IsSelected = true;

            // Made with the command's application, the executor loads at once: no external event is answered here.
            new ActionExecutor(uiApp).Run(app => FamiliesLoader.LoadChecked(app.ActiveUIDocument.Document, tree.SelectedFamilyTypes));

            var document = uiApp.ActiveUIDocument.Document;
            // Only the Door family enters the document, carrying only its checked type, 1000.
            Assert.Equal(new[] { "Door" }, new FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.Family)).Select(f => f.Name));
            Assert.Equal(new[] { "1000" }, new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).Select(s => s.Name));
            // A new selection wrapper for Window's type is never set selected, so LoadChecked
            // loads nothing and returns an empty result.
            Assert.Empty(FamiliesLoader.LoadChecked(document, new[] { new UI.ViewModels.Browser.HelperViewModels.oTypeSelectionViewModel(tree.Families[1].Types[0]) }));
        }
    }
}
