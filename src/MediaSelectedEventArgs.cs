using System;
using System.Collections.Generic;
using GalteNix.Core.Domain.Media;

/// <summary>
/// The songs picked in a playlist view; IsNew asks for them to go into a new playlist.
/// </summary>
public sealed class MediaSelectedEventArgs : EventArgs
{
    public MediaSelectedEventArgs(IList<Music> songs)
        : this(songs, false)
    {
    }

    public MediaSelectedEventArgs(IList<Music> songs, bool isNew)
    {
        Songs = songs;
        IsNew = isNew;
    }

    public IList<Music> Songs { get; private set; }

    public bool IsNew { get; private set; }
}
