using AlroVel.BimCore.Enums;
using Autodesk.Revit.DB;

namespace AlroVel.BimCore.Models.Parameters
{
    /// <summary>
    /// Describes a parameter by its Uid and Name, where it comes from and how it stores its value.
    /// </summary>
    public class ParamInfo
    {
        public ParamInfo()
        {
        }

        public ParamInfo(string uid, string name)
        {
            Uid = uid;
            Name = name;
        }

        public string Uid { get; set; }
        public string Name { get; set; }
        public ParameterSource Source { get; set; }
        public StorageType ParamStorageType { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
