/*
 * Persists a set of subcategory keys as XML in the settings folder. Save splits each key at '|'
 * into the Category and Name attributes of a SubCategory element, ordered by key. Load joins those
 * attributes back with Key into a set. For example, "Walls|Finish" is saved as Category="Walls"
 * Name="Finish" and loads back as "Walls|Finish".
 */
using System.IO;
using System.Xml.Linq;

namespace AlroVel.Revit.SmartBrowser.LocalSettings
{
    /// <summary>
    /// The subcategories whose data the browser loads, kept in the user's settings folder as
    /// keys "category|subcategory" (Revit names cannot hold '|').
    /// </summary>
    public static class SubCategoriesDataLoadSettings
    {
        public const string FileName = "SubCategoriesDataLoad.xml";

        public static string Key(string categoryName, string subCategoryName) => categoryName + "|" + subCategoryName;

        public static HashSet<string> Load()
        {
            var path = SettingsFolder.GetFilePath(FileName);
            // With no file yet, the result is an empty set, so no subcategory starts checked.
            if (!File.Exists(path)) return new HashSet<string>();

            // The HashSet drops duplicate elements, so the same pair saved twice yields one key.
            return new HashSet<string>(XDocument.Load(path).Root.Elements("SubCategory")
                .Select(e => Key((string)e.Attribute("Category"), (string)e.Attribute("Name"))));
        }

        public static void Save(IEnumerable<string> keys)
        {
            // XDocument.Save does not create folders, so the folder is created first.
            Directory.CreateDirectory(SettingsFolder.Path);
            new XDocument(new XElement("SubCategoriesDataLoad", keys.OrderBy(k => k).Select(k =>
            {
                var parts = k.Split('|');
                return new XElement("SubCategory", new XAttribute("Category", parts[0]), new XAttribute("Name", parts[1]));
            }))).Save(SettingsFolder.GetFilePath(FileName));
        }
    }
}
