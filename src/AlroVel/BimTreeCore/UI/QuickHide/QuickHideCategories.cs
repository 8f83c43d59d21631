using AlroVel.Wpf.Extensions.Base;
using Autodesk.Revit.DB;

namespace AlroVel.BimTreeCore.UI.QuickHide
{
    /// <summary>
    /// A category of the elements of a view; IsVisible is false when all of them are hidden there.
    /// </summary>
    public class QuickHideCategoryItem : BindableBase
    {
        private bool _isVisible;

        public QuickHideCategoryItem(string name, ElementId categoryId, List<ElementId> elementIds, bool isVisible)
        {
            Name = name;
            CategoryId = categoryId;
            ElementIds = elementIds;
            _isVisible = isVisible;
        }

        public string Name { get; }
        public ElementId CategoryId { get; }
        public List<ElementId> ElementIds { get; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value); }
        }
    }

    public static class QuickHideCategories
    {
        /// <summary>
        /// The categories of the elements shown in the view or hidden in it, sorted by name.
        /// </summary>
        public static List<QuickHideCategoryItem> ForView(Document document, View view)
        {
            var shown = new HashSet<ElementId>(new FilteredElementCollector(document, view.Id).ToElementIds());
            return new FilteredElementCollector(document)
                .WhereElementIsNotElementType()
                .Where(e => e.Category != null && (shown.Contains(e.Id) || e.IsHidden(view)))
                .GroupBy(e => e.Category.Id)
                .Select(g => new QuickHideCategoryItem(
                    g.First().Category.Name,
                    g.Key,
                    g.Select(e => e.Id).ToList(),
                    g.Any(e => shown.Contains(e.Id))))
                .OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Hides or unhides all the category's elements in the view, in one transaction.
        /// </summary>
        public static void SetVisibility(Document document, View view, QuickHideCategoryItem item, bool visible)
        {
            using (var transaction = new Transaction(document, visible ? "Unhide category" : "Hide category"))
            {
                transaction.Start();
                if (visible)
                    view.UnhideElements(item.ElementIds);
                else
                    view.HideElements(item.ElementIds);
                transaction.Commit();
            }
        }
    }
}
