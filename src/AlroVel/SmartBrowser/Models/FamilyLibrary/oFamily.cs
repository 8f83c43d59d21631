using System.Xml.Serialization;

namespace AlroVel.SmartBrowser.Models.FamilyLibrary
{
    /// <summary>
    /// A family of a library as its XML holds it: name, family file, category, types and tags.
    /// </summary>
    [XmlType("Family")]
    public class oFamily
    {
        [XmlAttribute]
        public string FamilyName { get; set; }
        [XmlAttribute]
        public string Path { get; set; }
        [XmlAttribute]
        public string CategoryName { get; set; }
        public List<oType> Types { get; set; } = new List<oType>();
        [XmlArrayItem("Tag")]
        public List<string> Tags { get; set; } = new List<string>();
    }
}
