using System.Xml.Serialization;
using AlroVel.Repository.Data.Factory.Interfaces;
using AlroVel.Repository.Repositories.Interfaces;
using AlroVel.SmartBrowser.Models.BrowserSettings;
using AlroVel.SmartBrowser.Models.FamilyLibrary;

namespace AlroVel.SmartBrowser.DAL.XmlLibraryReaders
{
    /// <summary>
    /// The families of a library, kept in the XML file at the library's StorageLocation.
    /// </summary>
    public class FamiliesXmlLibraryRepositoryFactory : IFactory<IRepository<List<oFamily>>, LibraryLocation>
    {
        public IRepository<List<oFamily>> Construct(LibraryLocation library)
        {
            return new FamiliesXmlLibraryRepository(library.StorageLocation);
        }
    }

    public class FamiliesXmlLibraryRepository : XmlRepository<List<oFamily>>
    {
        public FamiliesXmlLibraryRepository(string path) : base(() => path, new XmlRootAttribute("Library"))
        {
        }

        /// <summary>
        /// Each type read gets its family set as owner.
        /// </summary>
        public override List<oFamily> Load()
        {
            var families = base.Load();
            foreach (var family in families)
                family.Types.ForEach(t => t.Family = family);
            return families;
        }
    }
}
