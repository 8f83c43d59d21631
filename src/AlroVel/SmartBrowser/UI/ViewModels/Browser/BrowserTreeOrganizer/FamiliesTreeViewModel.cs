using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.SmartBrowser.UI.ViewModels.Browser.HelperViewModels;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.ViewModels.Browser.BrowserTreeOrganizer
{
    /// <summary>
    /// The active library's families by category, the chosen family and its types.
    /// </summary>
    public class FamiliesTreeViewModel : BindableBase
    {
        private List<FamilyCategoryNode> _categories = new List<FamilyCategoryNode>();
        private oFamily? _selectedFamily;
        private List<oTypeSelectionViewModel> _selectedFamilyTypes = new List<oTypeSelectionViewModel>();

        public List<FamilyCategoryNode> Categories
        {
            get { return _categories; }
            private set { SetProperty(ref _categories, value); }
        }

        public List<oFamily> Families { get; private set; } = new List<oFamily>();

        public oFamily? SelectedFamily
        {
            get { return _selectedFamily; }
            set
            {
                if (SetProperty(ref _selectedFamily, value))
                    SelectedFamilyTypes = value?.Types.Select(t => new oTypeSelectionViewModel(t)).ToList() ?? new List<oTypeSelectionViewModel>();
            }
        }

        public List<oTypeSelectionViewModel> SelectedFamilyTypes
        {
            get { return _selectedFamilyTypes; }
            private set { SetProperty(ref _selectedFamilyTypes, value); }
        }

        /// <summary>
        /// True while the mouse is over the tagging panel, which then stays open.
        /// </summary>
        public bool TagsStaysOpen { get; private set; }

        public void SetTagsStaysOpenValue(bool value)
        {
            TagsStaysOpen = value;
        }

        /// <summary>
        /// One node per category name, sorted by name, each with its families sorted by name.
        /// Families with no category go under an empty name.
        /// </summary>
        public void Load(IEnumerable<oFamily> families)
        {
            Families = families.ToList();
            SelectedFamily = null;
            Categories = Families
                .GroupBy(f => f.CategoryName ?? string.Empty)
                .OrderBy(g => g.Key, StringComparer.CurrentCultureIgnoreCase)
                .Select(g => new FamilyCategoryNode(g.Key, g
                    .OrderBy(f => f.FamilyName, StringComparer.CurrentCultureIgnoreCase)
                    .Select(f => new FamilyNode(f, this))
                    .ToList()))
                .ToList();
        }
    }

    public class FamilyCategoryNode
    {
        public FamilyCategoryNode(string name, List<FamilyNode> families)
        {
            Name = name;
            Families = families;
        }

        public string Name { get; }
        public List<FamilyNode> Families { get; }
    }

    /// <summary>
    /// A family in the tree; selecting it makes it the tree's chosen family.
    /// </summary>
    public class FamilyNode : BindableBase
    {
        private readonly FamiliesTreeViewModel _owner;
        private bool _isSelected;

        public FamilyNode(oFamily family, FamiliesTreeViewModel owner)
        {
            Family = family;
            _owner = owner;
        }

        public oFamily Family { get; }
        public string FamilyName => Family.FamilyName;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (SetProperty(ref _isSelected, value) && value)
                    _owner.SelectedFamily = Family;
            }
        }
    }
}
