using System.IO;
using System.Xml.Serialization;
using AlroVel.Repository.Repositories.Interfaces;

namespace AlroVel.SmartBrowser.DAL
{
    /// <summary>
    /// Keeps a value in an XML file. The path is asked for on each call; an absent file reads as a
    /// new, empty value.
    /// </summary>
    public class XmlRepository<T> : IRepository<T> where T : new()
    {
        private readonly Func<string> _getPath;
        private readonly XmlSerializer _serializer;

        public XmlRepository(Func<string> getPath, XmlRootAttribute root = null)
        {
            _getPath = getPath;
            _serializer = root == null ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), root);
        }

        public virtual T Load()
        {
            var path = _getPath();
            if (!Utilities.InputOutputUtilities.FileExists(path))
                return new T();
            using (var stream = File.OpenRead(path))
                return (T)_serializer.Deserialize(stream);
        }

        public void Save(T value)
        {
            var path = _getPath();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
                _serializer.Serialize(stream, value);
        }
    }
}
