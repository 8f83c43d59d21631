using Autodesk.Revit.DB;

namespace AlroVel.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>
    /// A family parameter: its name, shared GUID, built-in id, data type and a type's value.
    /// </summary>
    public class ParameterData
    {
        public string ParameterName { get; set; }
        /// <summary>
        /// The shared parameter's GUID as text; null for a parameter that is not shared.
        /// </summary>
        public string ParameterNameGuid { get; set; }
        public BuiltInParameter BuiltInParam { get; set; } = BuiltInParameter.INVALID;
        public ForgeTypeId BuiltInParameterType { get; set; }
        public StorageType StorageType { get; set; }
        public bool IsReadOnly { get; set; }
        public string Value { get; set; }
    }
}
