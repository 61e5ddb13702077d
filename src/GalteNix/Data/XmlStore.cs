using System.IO;
using System.Xml.Serialization;

namespace GalteNix.Data
{
    /// <summary>
    /// Reads and writes a repository's data as one XML file. A missing file reads as empty.
    /// </summary>
    internal static class XmlStore
    {
        public static T Load<T>(string path) where T : new()
        {
            if (!File.Exists(path))
            {
                return new T();
            }

            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static void Save<T>(string path, T value)
        {
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }
    }
}
