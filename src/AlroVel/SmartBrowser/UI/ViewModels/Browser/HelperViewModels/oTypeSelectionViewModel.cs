/*
 * Wraps one oType with a bindable selection flag, exposing its name and its family's name and path
 * for display.
 */
using AlroVel.SmartBrowser.Models.FamilyLibrary;
using AlroVel.Wpf.Extensions.Base;

namespace AlroVel.SmartBrowser.UI.ViewModels.Browser.HelperViewModels
{
    public class oTypeSelectionViewModel : BindableBase
    {
        /// <summary>
        /// Assigned only in the constructor, so the wrapped type stays fixed.
        /// </summary>
        private oType _type;
        public oType Type { get { return _type; } }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Goes through SetProperty so bound views can be notified of changes.
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// Null when no type is wrapped.
        /// </summary>
        public string? Name { get { return _type?.Name; } }

        public string? FamilyName { get { return _type?.Family.FamilyName; } }

        public string? FamilyPath { get { return _type?.Family.Path; } }

        public oTypeSelectionViewModel(oType type)
        {
            _type = type;
        }
    }
}
