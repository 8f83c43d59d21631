namespace AlroVel.SmartBrowser.Models.BrowserSettings
{
    /// <summary>
    /// One library: StorageLocation is its families XML, FamiliesLocations the folders of its
    /// family files.
    /// </summary>
    public class LibraryLocation
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public LibraryStorageType StorageType { get; set; }
        public string StorageLocation { get; set; }
        public List<string> FamiliesLocations { get; set; } = new List<string>();
    }
}
