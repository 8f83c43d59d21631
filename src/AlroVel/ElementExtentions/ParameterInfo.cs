using Autodesk.Revit.DB;

namespace AlroVel.ElementExtentions
{
    /// <summary>
    /// A parameter by name and storage type; Virtual marks one that no element holds.
    /// </summary>
    public class ParameterInfo
    {
        public ParameterInfo(string name, StorageType storageType)
        {
            Name = name;
            StorageType = storageType;
        }

        public string Name { get; set; }
        public StorageType StorageType { get; set; }
        public bool Virtual { get; set; }
        public string Uid { get; set; }
    }
}
