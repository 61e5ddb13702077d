/*
 * Wraps a Music record for a closable view: each editable property reads from and writes straight
 * to the Music object, raising PropertyChanged only when the new value differs, while IsSelected
 * is kept on the view model itself. Error checks always report no error, and disposal only defers
 * to the base.
 */
using System;
using System.ComponentModel;
using GalteNix.Core.Domain.Media;

public sealed partial class MusicItemViewModel : ClosableViewModel, IDataErrorInfo
{
    #region FIELDS
    private readonly Music _music;
    private bool _isSelected;
    #endregion

    #region CTOR
    public MusicItemViewModel(Music music)
    {
        this._music = music;
    }
    #endregion

    #region PROPERTIES
    #region Album
    public string Album
    {
        get
        {
            return this._music.Album;
        }
        set
        {
            // Comparing first keeps a rebinding of the same value from raising PropertyChanged and
            // from writing to the Music object.
            if (value == this._music.Album)
            {
                return;
            }

            this._music.Album = value;
            base.OnPropertyChanged("Album");
        }
    }
    #endregion

    #region Duration
    public string Duration
    {
        get
        {
            return this._music.Duration;
        }
        set
        {
            if (value == this._music.Duration)
            {
                return;
            }

            this._music.Duration = value;
            base.OnPropertyChanged("Duration");
        }
    }
    #endregion

    #region Genre
    public string Genre
    {
        get
        {
            return this._music.Genre;
        }
        set
        {
            if (value == this._music.Genre)
            {
                return;
            }

            this._music.Genre = value;
            base.OnPropertyChanged("Genre");
        }
    }
    #endregion

    #region Artist
    public string Artist
    {
        get { return this._music.Artist; }
        set
        {
            if (value == this._music.Artist)
            {
                return;
            }

            this._music.Artist = value;
            base.OnPropertyChanged("Artist");
        }
    }
    #endregion

    #region Target
    /// <summary>
    /// Target is exposed as a method pair, not a property, so data binding cannot reach it
    /// directly.
    /// </summary>
    public string GetTarget()
    {
        return this._music.Target;
    }

    public void SetTarget(string target)
    {
        if (target == this._music.Target)
        {
            return;
        }
        this._music.Target = target;
        // The change is announced as "Uri", so listeners must watch that name to see Target
        // updates.
        base.OnPropertyChanged("Uri");
    }
    #endregion

    #region FilePath
    /// <summary>
    /// Read-only here; the path comes from the Music object as given.
    /// </summary>
    public string FilePath
    {
        get { return this._music.FilePath; }
    }
    #endregion

    #region Title
    public string Title
    {
        get { return this._music.Title; }
        set
        {
            if (value == this._music.Title)
            {
                return;
            }
            this._music.Title = value;
            base.OnPropertyChanged("Title");
        }
    }
    #endregion

    #region IsSelected
    /// <summary>
    /// Selection lives only in the view model and is not stored in Music.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return this._isSelected;
        }

        set
        {
            if (value == this._isSelected)
            {
                return;
            }

            this._isSelected = value;
            base.OnPropertyChanged("IsSelected");
        }
    }
    #endregion

    #region Missing
    /// <summary>
    /// Maps to the record's IsMissing flag, announced as "Missing".
    /// </summary>
    public bool Missing
    {
        get { return this._music.IsMissing; }
        set
        {
            if (value == this._music.IsMissing)
            {
                return;
            }

            this._music.IsMissing = value;
            base.OnPropertyChanged("Missing");
        }
    }
    #endregion
    #endregion

    #region IDataErrorInfo
    /// <summary>
    /// Both members return an empty string, which IDataErrorInfo consumers treat as no error, so
    /// bindings that validate on data errors never flag this item.
    /// </summary>
    public string Error
    {
        get { return string.Empty; }
    }

    public string this[string propertyName]
    {
        get { return string.Empty; }
    }
    #endregion

    #region OVERRIDE
    /// <summary>
    /// Adds nothing to the base cleanup.
    /// </summary>
    protected override void OnDispose()
    {
        base.OnDispose();
    }
    #endregion
}
