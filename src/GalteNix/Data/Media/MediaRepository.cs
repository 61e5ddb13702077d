/*
 * Gives callers the songs of one playlist, working directly on that playlist's SongList. Reads
 * return a copy of the list or the first match by Target; Remove deletes from the live list and
 * then notifies subscribers with the removed song's file path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteNix.Core.Domain.Library;
using GalteNix.Core.Domain.Media;

namespace GalteNix.Data.Media
{
    public interface IMediaRepository
    {
        event EventHandler<MediaRemovedEventArgs> MediaRemoved;

        IList<Music> GetAll();

        Music GetByTargetPath(string target);

        void Remove(Music music);
    }

    /// <summary>
    /// The songs of one playlist.
    /// </summary>
    public sealed class MediaRepository : IMediaRepository
    {
        private readonly Playlist _playlist;

        public MediaRepository(Playlist playlist)
        {
            _playlist = playlist;
        }

        public event EventHandler<MediaRemovedEventArgs> MediaRemoved;

        public IList<Music> GetAll()
        {
            // ToList builds a new list, so callers can enumerate it while Remove changes the
            // playlist.
            return _playlist.SongList.ToList();
        }

        public Music GetByTargetPath(string target)
        {
            // Null when no song has that Target.
            return _playlist.SongList.FirstOrDefault(m => m.Target == target);
        }

        public void Remove(Music music)
        {
            // A song not in the list raises no event.
            if (!_playlist.SongList.Remove(music))
            {
                return;
            }

            // Copying the delegate first means a handler that unsubscribes between the check and
            // the call cannot leave it null.
            EventHandler<MediaRemovedEventArgs> handler = MediaRemoved;
            if (handler != null)
            {
                handler(this, new MediaRemovedEventArgs(music.FilePath));
            }
        }
    }

    public sealed class MediaRemovedEventArgs : EventArgs
    {
        public MediaRemovedEventArgs(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; private set; }
    }
}
