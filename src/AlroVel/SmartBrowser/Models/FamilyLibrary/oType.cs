using System.Xml.Serialization;

namespace AlroVel.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>
    /// A family type of a library; Family is its owner, set when the library is read.
    /// </summary>
    [XmlType("Type")]
    public class oType
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlIgnore]
        public oFamily Family { get; set; }
    }
}
