/*
 * A playlist's name with its songs; the song list starts empty rather than null, so songs can be
 * added right away.
 */
using System.Collections.Generic;
using GalteNix.Core.Domain.Media;

namespace GalteNix.Core.Domain.Library
{
    /// <summary>
    /// A named list of songs.
    /// </summary>
    public class Playlist
    {
        public Playlist()
        {
            SongList = new List<Music>();
        }

        public string Name { get; set; }

        public List<Music> SongList { get; set; }
    }
}
