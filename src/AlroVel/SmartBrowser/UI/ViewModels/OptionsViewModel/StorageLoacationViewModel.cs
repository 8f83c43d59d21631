using AlroVel.SmartBrowser.Models.BrowserSettings;

namespace AlroVel.SmartBrowser.UI.ViewModels.OptionsViewModel
{
    /// <summary>
    /// A node of the library tree: the libraries of one storage type.
    /// </summary>
    public class StorageLoacationViewModel
    {
        public LibraryStorageType StorageType { get; }
        public string Name { get; }
        public List<LibraryLocation> Libraries { get; }

        public StorageLoacationViewModel(LibraryStorageType storageType, IEnumerable<LibraryLocation> libraries)
        {
            StorageType = storageType;
            Name = storageType switch
            {
                LibraryStorageType.LocalXml => "Local",
                LibraryStorageType.SelveRelCloud => "Cloud",
                LibraryStorageType.WorksharedRevit => "Workshared Revit",
                LibraryStorageType.CompanyCloud => "Company cloud",
                _ => storageType.ToString()
            };
            Libraries = libraries.OrderBy(l => l.Name).ToList();
        }

        /// <summary>
        /// One node per storage type that holds libraries, in the order of the storage types.
        /// </summary>
        public static List<StorageLoacationViewModel> Group(IEnumerable<LibraryLocation> libraries)
        {
            return libraries
                .GroupBy(l => l.StorageType)
                .OrderBy(g => g.Key)
                .Select(g => new StorageLoacationViewModel(g.Key, g))
                .ToList();
        }
    }
}
