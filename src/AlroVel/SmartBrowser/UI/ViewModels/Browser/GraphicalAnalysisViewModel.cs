/*
 * Computes two tables once, at construction, from the given families: the family count and
 * percentage per category, and the ten largest family files by size on disk. CategoryShare and
 * FamilySize are plain rows for the view to bind. Nothing is recomputed later, so the window shows
 * a snapshot.
 */
using System.IO;
using System.Windows.Input;
using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.ViewModels.Browser
{
    /// <summary>
    /// Figures of a library: how its families share out among categories, and its largest family
    /// files.
    /// </summary>
    public class GraphicalAnalysisViewModel : ViewModelBase
    {
        public const int LargestFamiliesCount = 10;

        public GraphicalAnalysisViewModel(IEnumerable<oFamily> families)
        {
            // The source is materialised once; its count is the denominator of every percentage.
            var familyList = families.ToList();
            // A null category is grouped under the empty name. For example, 3 families out of 12
            // give Count 3 and Percent 25.0. Rows are ordered by count, then name. Empty input
            // produces no groups, so the division never runs.
            FamiliesPerCategory = familyList
                .GroupBy(f => f.CategoryName ?? string.Empty)
                .Select(g => new CategoryShare { CategoryName = g.Key, Count = g.Count(), Percent = 100.0 * g.Count() / familyList.Count })
                .OrderByDescending(c => c.Count)
                .ThenBy(c => c.CategoryName)
                .ToList();
            // A family whose file is missing has no size and is left out.
            LargestFamilies = familyList
                .Where(f => !string.IsNullOrEmpty(f.Path) && File.Exists(f.Path))
                .Select(f => new FamilySize { FamilyName = f.FamilyName, CategoryName = f.CategoryName, Bytes = new FileInfo(f.Path).Length })
                .OrderByDescending(f => f.Bytes)
                .Take(LargestFamiliesCount)
                .ToList();
            CloseCommand = new RelayCommand(_ => CloseView(true));
        }

        public List<CategoryShare> FamiliesPerCategory { get; }
        public List<FamilySize> LargestFamilies { get; }
        public ICommand CloseCommand { get; }
    }

    public class CategoryShare
    {
        public string CategoryName { get; set; }
        public int Count { get; set; }
        public double Percent { get; set; }
    }

    public class FamilySize
    {
        public string FamilyName { get; set; }
        public string CategoryName { get; set; }
        public long Bytes { get; set; }
    }
}
