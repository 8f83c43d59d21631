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
            var list = families.ToList();
            FamiliesCount = list.Count;
            FamiliesPerCategory = list
                .GroupBy(f => f.CategoryName ?? string.Empty)
                .Select(g => new CategoryShare(g.Key, g.Count(), list.Count == 0 ? 0 : 100.0 * g.Count() / list.Count))
                .OrderByDescending(c => c.Count)
                .ThenBy(c => c.CategoryName)
                .ToList();
            // A family whose file is missing has no size and is left out.
            LargestFamilies = list
                .Where(f => !string.IsNullOrEmpty(f.Path) && File.Exists(f.Path))
                .Select(f => new FamilySize(f.FamilyName, f.CategoryName, new FileInfo(f.Path).Length))
                .OrderByDescending(f => f.Bytes)
                .Take(LargestFamiliesCount)
                .ToList();
            CloseCommand = new RelayCommand(_ => CloseView(true));
        }

        public int FamiliesCount { get; }
        public List<CategoryShare> FamiliesPerCategory { get; }
        public List<FamilySize> LargestFamilies { get; }
        public ICommand CloseCommand { get; }
    }

    public class CategoryShare
    {
        public CategoryShare(string categoryName, int count, double percent)
        {
            CategoryName = categoryName;
            Count = count;
            Percent = percent;
        }

        public string CategoryName { get; }
        public int Count { get; }
        public double Percent { get; }
    }

    public class FamilySize
    {
        public FamilySize(string familyName, string categoryName, long bytes)
        {
            FamilyName = familyName;
            CategoryName = categoryName;
            Bytes = bytes;
        }

        public string FamilyName { get; }
        public string CategoryName { get; }
        public long Bytes { get; }
        public double Kilobytes => Bytes / 1024.0;
    }
}
