// Stand-in for the Revit API (Autodesk.Revit.ApplicationServices): the running program and its open documents.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices;

public class Application
{
    internal readonly List<Document> documents = new List<Document>();

    /// The version this stand-in plays; files are saved in it and newer files are refused.
    public string VersionNumber => "2025";

    public Document OpenDocumentFile(string fileName)
    {
        var doc = Document.Load(this, fileName);
        documents.Add(doc);
        return doc;
    }
}
