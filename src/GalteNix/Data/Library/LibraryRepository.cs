using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalteNix.Core.Domain.Library;
using GalteNix.Core.Domain.Media;

namespace GalteNix.Data.Library
{
    public interface ILibraryRepository
    {
        IList<string> GetPlaylistNames();

        Playlist GetPlaylistByName(string name);

        void Save();
    }

    /// <summary>
    /// The playlists in library.xml. Songs whose file is gone are flagged missing on load.
    /// </summary>
    public sealed class LibraryRepository : ILibraryRepository
    {
        private readonly string _path;
        private readonly List<Playlist> _playlists;

        public LibraryRepository(string path)
        {
            _path = path;
            _playlists = XmlStore.Load<List<Playlist>>(path);
            foreach (Music song in _playlists.SelectMany(p => p.SongList))
            {
                song.IsMissing = !File.Exists(song.FilePath);
            }
        }

        public IList<string> GetPlaylistNames()
        {
            return _playlists.Select(p => p.Name).ToList();
        }

        /// <summary>
        /// The held playlist of that name; for a name not held, a new empty playlist that joins
        /// the library.
        /// </summary>
        public Playlist GetPlaylistByName(string name)
        {
            Playlist playlist = _playlists.FirstOrDefault(p => p.Name == name);
            if (playlist == null)
            {
                playlist = new Playlist { Name = name };
                _playlists.Add(playlist);
            }

            return playlist;
        }

        public void Save()
        {
            XmlStore.Save(_path, _playlists);
        }
    }
}
