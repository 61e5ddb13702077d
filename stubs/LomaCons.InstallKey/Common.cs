// Stand-in for the storage part of the LomaCons InstallKey licensing client, a commercial library
// that no package registry serves. It keeps the install key in a plain file.
using System.IO;

namespace LomaCons.InstallKey.Common
{
    public interface ISuretyStorage
    {
        string Read();

        void Write(string value);
    }

    public class SuretyStorageFile : ISuretyStorage
    {
        private readonly string _filename;

        public SuretyStorageFile(string filename)
        {
            _filename = filename;
        }

        public string Read()
        {
            return File.Exists(_filename) ? File.ReadAllText(_filename) : null;
        }

        public void Write(string value)
        {
            File.WriteAllText(_filename, value);
        }
    }
}
