/*
 * Plays a list of songs through one WPF MediaPlayer, keeping its place with an index into
 * MediaList. Play opens the song at that index, and Next moves the index on. The player's
 * MediaEnded event calls Next, so once a list starts it runs to its end by itself. Each command is
 * made on its first read and then reused.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using GalteNix.Data.Settings;

namespace GalteNix.Client.ViewModel.Player
{
    /// <summary>
    /// Plays MediaList in order, going on to the next song when one ends; disposing stops it.
    /// </summary>
    public sealed class MusicPlayerViewModel : ViewModelBase
    {
        private readonly ISettingsRepository _settings;
        private readonly MediaPlayer _player = new MediaPlayer();
        /// <summary>
        /// Position in MediaList; CurrentItem reads null whenever it is at or past Count.
        /// </summary>
        private int _index;
        private ICommand _playCommand;
        private ICommand _stopCommand;
        private ICommand _nextCommand;

        public MusicPlayerViewModel(ISettingsRepository settings)
        {
            _settings = settings;
            MediaList = new List<MusicItemViewModel>();
            _player.MediaEnded += OnMediaEnded;
        }

        public List<MusicItemViewModel> MediaList { get; set; }

        /// <summary>
        /// The song playing or next to play.
        /// </summary>
        public MusicItemViewModel CurrentItem
        {
            get { return _index < MediaList.Count ? MediaList[_index] : null; }
        }

        public ICommand PlayCommand
        {
            // The second argument lets PlayCommand run only while MediaList holds songs.
            get { return _playCommand ?? (_playCommand = new RelayCommand(o => Play(), o => MediaList.Count > 0)); }
        }

        public ICommand StopCommand
        {
            get { return _stopCommand ?? (_stopCommand = new RelayCommand(o => _player.Stop())); }
        }

        public ICommand NextCommand
        {
            get { return _nextCommand ?? (_nextCommand = new RelayCommand(o => Next())); }
        }

        private void Play()
        {
            // An index past the end, as after MediaList is replaced by a shorter list, starts
            // again at the first song.
            if (CurrentItem == null)
            {
                _index = 0;
            }

            _player.Open(new Uri(CurrentItem.GetTarget(), UriKind.RelativeOrAbsolute));
            _player.Play();
            OnPropertyChanged("CurrentItem");
        }

        /// <summary>
        /// After the last song the player stops and goes back to the first.
        /// </summary>
        private void Next()
        {
            // With three songs and _index 2, the index becomes 3 and CurrentItem is null, so the
            // player stops and _index goes back to 0.
            _index++;
            if (CurrentItem != null)
            {
                Play();
                return;
            }

            _player.Stop();
            _index = 0;
            OnPropertyChanged("CurrentItem");
        }

        private void OnMediaEnded(object sender, EventArgs e)
        {
            Next();
        }

        protected override void OnDispose()
        {
            // Unhooked first so that no later MediaEnded from this player can call Next.
            _player.MediaEnded -= OnMediaEnded;
            _player.Stop();
            _player.Close();
        }
    }
}
