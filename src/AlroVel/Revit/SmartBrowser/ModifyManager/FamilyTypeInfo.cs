using AlroVel.SmartBrowser.Models.FamilyLibrary;

namespace AlroVel.Revit.SmartBrowser.ModifyManager
{
    /// <summary>
    /// A family type as the modify families grid holds it: its name, category and the values of
    /// its type parameters when it was read.
    /// </summary>
    public class FamilyTypeInfo
    {
        public string TypeName { get; set; }
        public string CategoryName { get; set; }
        public List<ParameterData> typeParamsCurrent { get; set; } = new List<ParameterData>();
    }
}
