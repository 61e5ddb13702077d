using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalteNix.Client;
using GalteNix.Client.ViewModel.Player;
using GalteNix.Core.Domain.Library;
using GalteNix.Core.Domain.Media;
using GalteNix.Data.Factory;
using GalteNix.Data.Library;
using GalteNix.Data.Media;
using GalteNix.Data.Settings;

public sealed class PlaylistMediaViewModel : ClosableViewModel, IDataErrorInfo
{
	#region Private Fields

	private EventHandler<MediaSelectedEventArgs> _mediaSelected;
	
	private readonly Playlist _playlist;
	private readonly ILibraryRepository _libraryRepository;
	private readonly IMediaRepository _mediaRepository;
	private readonly ISettingsRepository _settingsRepository;

	private Dispatcher _callerDispatcher;
	
	private string _addSelectedVisibility = ApplicationConstants.ConfigText2;
	private string _addButtonVisibility = ApplicationConstants.ConfigText2;
	private string _searchText;
	private bool _isSelected;
	private InputDialogView _inputDialogView;
	private NotificationDialog _notificationDialog;
	
	private bool _enableAddToPlaylist = true;
	private bool _enableAddToNewPlaylist = true;
	private bool _enableAddSelected = true;
	
	private bool _isMusicPlayerOpen = false;

	private ICommand _selectAllCommand;
	private ICommand _deselectAllCommand;
	private ICommand _addSelectedCommand;
	private ICommand _deleteSelectedAndSaveCommand;
	private ICommand _deleteSelectedCommand;
	private ICommand _deleteMissingCommand;
	private ICommand _deleteAllCommand;
	private ICommand _addSelectedToNewPlaylistCommand;
	private ICommand _searchCommand;
	private ICommand _clearSearchCommand;
	private ICommand _showMusicPlayerCommand;
	private ICommand _sortByTitleCommand;
	private ICommand _sortByAlbumCommand;
	private ICommand _sortByGenreCommand;
	private ICommand _renameCommand;
	#endregion

	#region Constructor

	/// <summary>
	/// A null playlist is rejected. The repositories are optional; when one is null, the factory's
	/// default is used, and the media repository is obtained for this playlist.
	/// </summary>
	public PlaylistMediaViewModel(Playlist playlist, IMediaRepository mediaRepository, ILibraryRepository libraryRepository, ISettingsRepository settingsRepository)
	{
		if (playlist == null)
		{
			throw new ArgumentNullException("playlist");
		}
		
		if (mediaRepository == null)
		{
			mediaRepository = RepositoryFactory.GetMediaRepository(playlist);
		}
		
		if (libraryRepository == null)
		{
			libraryRepository = RepositoryFactory.GetLibraryRepoInstance;
		}
		
		if (settingsRepository == null)
		{
			settingsRepository = RepositoryFactory.GetSettingsRepoInstance;
		}
		
		_playlist = playlist;
		_libraryRepository = libraryRepository;
		_mediaRepository = mediaRepository;
		_settingsRepository = settingsRepository;
		
		// The list removes its own row when the repository reports a removed song. OnDispose
		// detaches this handler; without that the repository keeps this view model alive.
		_mediaRepository.MediaRemoved += OnRemovedMedia;
		
		InitializeMediaItems();
	}

	#endregion

	#region Events

	/// <summary>
	/// Adding and removing handlers is synchronized on the instance, so concurrent subscribers
	/// cannot lose each other's handler.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMediaSelectedHandler(EventHandler<MediaSelectedEventArgs> handler)
	{
		_mediaSelected += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMediaSelectedHandler(EventHandler<MediaSelectedEventArgs> handler)
	{
		_mediaSelected -= handler;
	}

	#endregion

	#region Properties

	public ObservableCollection<MusicItemViewModel> MediaItems { get; private set; }
	
	public override string DisplayName
	{
		get { return _playlist.Name; }
	}

	/// <summary>
	/// Raises a change notice only when the name really changes, so bindings are not refreshed for
	/// nothing.
	/// </summary>
	protected override void SetDisplayName(string value)
	{
		if (_playlist.Name == value)
		{
			return;
		}
		
		_playlist.Name = value;

		OnPropertyChanged("DisplayName");
	}
	
	public string AddSelectedVisibility
	{
		get
		{
			return _addSelectedVisibility;
		}
		
		set
		{
			if (value == _addSelectedVisibility)
			{
				return;
			}
			
			_addSelectedVisibility = value;
			
			OnPropertyChanged("AddSelectedVisibility");
		}
	}
	
	public string SearchText
	{
		get
		{
			return _searchText;
		}
		
		set
		{
			if (value == _searchText)
			{
				return;
			}
			
			_searchText = value;

			OnPropertyChanged("SearchText");
		}
	}
	
	public string AddButtonVisibility
	{
		get { return _addButtonVisibility; }
		set
		{
			if (_addButtonVisibility == value)
			{
				return;
			}

			_addButtonVisibility = value;

			OnPropertyChanged("AddButtonVisibility");
		}
	}
	
	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			if (value == _isSelected)
			{
				return;
			}
			
			_isSelected = value;
			
			OnPropertyChanged("IsSelected");
		}
	}
	
	public bool EnableAddToPlaylist
	{
		get
		{
			return _enableAddToPlaylist;
		}
		
		set
		{
			if (value == _enableAddToPlaylist)
			{
				return;
			}
			
			_enableAddToPlaylist = value;
			
			OnPropertyChanged("EnableAddToPlaylist");
		}
	}
	
	public bool EnableAddToNewPlaylist
	{
		get
		{
			return _enableAddToNewPlaylist;
		}
		
		set
		{
			if (value == _enableAddToNewPlaylist)
			{
				return;
			}
			
			_enableAddToNewPlaylist = value;
			
			OnPropertyChanged("EnableAddToNewPlaylist");
		}
	}
	
	public bool EnableAddSelected
	{
		get
		{
			return _enableAddSelected;
		}
		
		set
		{
			if (value == _enableAddSelected)
			{
				return;
			}
			
			_enableAddSelected = value;
			
			OnPropertyChanged("EnableAddSelected");
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Returns zero while MediaItems is null, so the command checks can call it at any time.
	/// </summary>
	public int GetMediaItemCount()
	{
		var numberOfItems = 0;
		
		if (MediaItems != null)
		{
			numberOfItems = MediaItems.Count;
		}
		
		return numberOfItems;
	}
	
	/// <summary>
	/// Busy means a music player opened from this list is still open.
	/// </summary>
	public bool IsBusy()
	{
		return _isMusicPlayerOpen;
	}
	#endregion

	#region Private Methods

	private bool HasMediaItems()
	{
		return GetMediaItemCount() > 0;
	}

	private bool HasPlaylist()
	{
		// A playlist can be renamed only when its name differs from this localized text, so the
		// list shown under that name is never renamed.
		return _playlist != null && DisplayName != Strings.LocalizedText33();
	}
	
	private bool HasSearchText()
	{
		if (string.IsNullOrEmpty(_searchText))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Playback needs at least one selected song whose file exists and no player already open.
	/// </summary>
	private bool HasMusicItemsToPlay()
	{
		if (HasMusicItemsSelected() && !IsBusy())
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Counts missing songs too, so the delete commands can remove songs whose files are gone.
	/// </summary>
	private bool HasItemsSelected()
	{
		var itemsSelected = MediaItems.Count(m => m.IsSelected);

		if (itemsSelected <= 0)
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Missing songs are not counted, so a selection made only of missing songs leaves the add and
	/// play commands disabled.
	/// </summary>
	private bool HasMusicItemsSelected()
	{
		var musicItemsSelected = MediaItems.Count(m => m.IsSelected && !m.Missing);

		if (musicItemsSelected <= 0)
		{
			return false;
		}

		return true;
	}

	public void DeleteSelectedAndSave()
	{
		DeleteSelected();
		// The removals are saved to the library right after deleting, so they persist without a
		// separate save.
		_libraryRepository.Save();
	}

	public void DeleteSelected()
	{
		// The selection is copied with ToList because removing songs can raise MediaRemoved, which
		// changes MediaItems while the loop is still running.
		var mediaItems = MediaItems.Where(vm => vm.IsSelected).ToList();
		
		foreach (var mediaItem in mediaItems)
		{
			// Rows are matched to repository songs by file path, and only the first match is
			// removed. The row itself is not removed here; it leaves MediaItems only through
			// OnRemovedMedia, when the repository raises MediaRemoved.
			var media = _mediaRepository.GetAll().Where(m => m.FilePath == mediaItem.FilePath).FirstOrDefault();

			if (media != null)
			{
				_mediaRepository.Remove(media);
				_playlist.SongList.Remove(media);
			}
		}
	}
	
	public void RemoveMusic(Music media)
	{
		_playlist.SongList.Remove(media);
		// A new wrapper never equals a listed row, so the row is found by its file path.
		MediaItems.Remove(MediaItems.FirstOrDefault(vm => vm.FilePath == media.FilePath));
	}

	public void DeselectAll()
	{
		foreach (var mediaItem in MediaItems)
		{
			mediaItem.IsSelected = false;
		}
	}
	
	public void SelectAll()
	{
		foreach (var mediaItem in MediaItems)
		{
			mediaItem.IsSelected = true;
		}
	}

	public void DeleteMissing()
	{
		// Copied with ToList for the same reason as in DeleteSelected: removals can shrink
		// MediaItems during the loop.
		var mediaItems = MediaItems.Where(vm => vm.Missing).ToList();

		foreach (var mediaItem in mediaItems)
		{
			var media = _mediaRepository.GetAll().Where(m => m.FilePath == mediaItem.FilePath).FirstOrDefault();

			if (media != null)
			{
				_mediaRepository.Remove(media);
				_playlist.SongList.Remove(media);
			}
		}
	}

	public void ClearAll()
	{
		// The playlist and the rows are both cleared; the media repository reads the playlist's
		// songs, so it holds none after this.
		_playlist.SongList.Clear();
		MediaItems.Clear();
	}

	public void AddSelected()
	{
		IList<Music> musicFiles = new List<Music>();

		foreach (var musicViewModel in MediaItems)
		{
			if (musicViewModel.IsSelected)
			{
				if (!musicViewModel.Missing)
				{
					// Missing songs are skipped, so the handlers receive only songs whose files
					// exist. If nothing valid is selected the list they receive is empty.
					musicFiles.Add(_mediaRepository.GetByTargetPath(musicViewModel.GetTarget()));
				}
			}
		}
		
		// Selection is cleared before the event is raised, so the add commands are already
		// disabled when the handlers run.
		DeselectAll();
		
		if (_mediaSelected != null)
		{
			// The event is raised only when at least one handler is attached; with none, the
			// collected songs are dropped.
			_mediaSelected(this, new MediaSelectedEventArgs(musicFiles));
		}
	}
	
	public void AddSelectedToNewPlaylist()
	{
		IList<Music> musicFiles = new List<Music>();

		foreach (var musicViewModel in MediaItems)
		{
			if (musicViewModel.IsSelected)
			{
				if (!musicViewModel.Missing)
				{
					musicFiles.Add(_mediaRepository.GetByTargetPath(musicViewModel.GetTarget()));
				}
			}
		}
		
		DeselectAll();

		if (_mediaSelected != null)
		{
			// The true flag tells the receiver to put the songs into a new playlist instead of an
			// existing one.
			_mediaSelected(this, new MediaSelectedEventArgs(musicFiles, true));
		}
	}

	public void AddMusic(Music music)
	{
		_playlist.SongList.Add(music);
		MediaItems.Add(new MusicItemViewModel(music));
	}

	/// <summary>
	/// Reloads every song into new rows. If the repository fails, the error is logged and the list
	/// is left empty rather than null.
	/// </summary>
	public void LoadMediaItems()
	{
		try
		{
			var musicList = _mediaRepository.GetAll();

			var mediaItemList = musicList.Select(v => new MusicItemViewModel(v)).ToList();

			MediaItems = new ObservableCollection<MusicItemViewModel>(mediaItemList);
		}
		catch (Exception exception)
		{
			RepositoryFactory.GetLoggingInstance.LogException(exception);
			MediaItems = new ObservableCollection<MusicItemViewModel>();
		}

		// Clearing the search text also disables the search and clear-search commands, because
		// both depend on HasSearchText.
		SearchText = string.Empty;
		OnPropertyChanged("MediaItems");
	}

	public void SearchMedia()
	{
		try
		{
			// Every search starts again from the full repository, not from the rows shown now, so
			// searches do not narrow each other. Selections and sort order made before are lost
			// because the rows are built new.
			var musicList = _mediaRepository.GetAll();

			var mediaItemList = musicList.Select(v => new MusicItemViewModel(v));

			// Matching ignores case and looks at title or album. With the search "ab", a song
			// titled "Cab Ride" matches, and so does one on the album "Abbey". A null title or
			// album matches nothing.
			var filteredList = mediaItemList.Where(vm => (vm.Title ?? string.Empty).ToLower().Contains(SearchText.ToLower()) || (vm.Album ?? string.Empty).ToLower().Contains(SearchText.ToLower())).ToList();

			MediaItems = new ObservableCollection<MusicItemViewModel>(filteredList);
		}
		catch (Exception exception)
		{
			RepositoryFactory.GetLoggingInstance.LogException(exception);
			MediaItems = new ObservableCollection<MusicItemViewModel>();
		}

		OnPropertyChanged("MediaItems");
	}

	public void ShowMusicPlayer()
	{
		var musicPlayerView = new MusicPlayerView();
		musicPlayerView.WindowStartupLocation = WindowStartupLocation.CenterScreen;
		musicPlayerView.Closed += MusicPlayerViewClosed;
		
		var player = new MusicPlayerViewModel(_settingsRepository);
		// The player gets a separate list of the selected rows that exist on disk; later changes
		// to MediaItems do not reach it.
		player.MediaList = MediaItems.Where(m => m.IsSelected && !m.Missing).ToList();
		
		// While this flag is set, IsBusy reports true and the player command stays disabled, so
		// only one player opens from this list at a time. MusicPlayerViewClosed resets it.
		_isMusicPlayerOpen = true;
		
		musicPlayerView.DataContext = player;
		musicPlayerView.ShowActivated = true;
		musicPlayerView.Show();
	}
	
	public void SortByTitle()
	{
		// Sorting builds a new collection instead of reordering the existing one; the property
		// change notice makes the view rebind to it. OrderBy keeps equal titles in their earlier
		// order.
		var musicViewModelList = MediaItems.OrderBy(v => v.Title).ToList();
		
		var sortedMediaItems = new ObservableCollection<MusicItemViewModel>(musicViewModelList);
		
		MediaItems = sortedMediaItems;

		OnPropertyChanged("MediaItems");
	}
	
	public void SortByAlbum()
	{
		var musicViewModelList = MediaItems.OrderBy(v => v.Album).ToList();
		
		var sortedMediaItems = new ObservableCollection<MusicItemViewModel>(musicViewModelList);
		
		MediaItems = sortedMediaItems;

		OnPropertyChanged("MediaItems");
	}
	
	public void SortByGenre()
	{
		var musicViewModelList = MediaItems.OrderBy(v => v.Genre).ToList();
		
		var sortedMediaItems = new ObservableCollection<MusicItemViewModel>(musicViewModelList);
		
		MediaItems = sortedMediaItems;

		OnPropertyChanged("MediaItems");
	}

	public void ShowInputDialog()
	{
		_inputDialogView = new InputDialogView();
		_inputDialogView.WindowStartupLocation = WindowStartupLocation.CenterScreen;

		var dialog = new InputDialogViewModel();
		dialog.Title = Strings.PlaylistName;
		dialog.Message = Strings.EnterPlaylistName;
		dialog.AddClosedHandler(InputDialogClosed);

		_inputDialogView.DataContext = dialog;
		_inputDialogView.ShowDialog();
	}

	private void InitializeMediaItems()
	{
		var musicList = _mediaRepository.GetAll();

		var mediaItemList = musicList.Select(v => new MusicItemViewModel(v)).ToList();
		
		// An empty collection is assigned first so that MediaItems is never null between
		// construction and the deferred fill; the command checks and counts read it straight away.
		MediaItems = new ObservableCollection<MusicItemViewModel>();
		
		// The dispatcher is captured here, on the thread that builds the view model, so the
		// deferred list assignment later runs on that same thread; the WPF bindings on MediaItems
		// expect that thread.
		_callerDispatcher = Dispatcher.CurrentDispatcher;
		
		InvokeMediaItemsPropertySetter(mediaItemList);
	}

	private void InvokeMediaItemsPropertySetter(IList<MusicItemViewModel> mediaItemList)
	{
		Action methodMediaItemsPropertySetter = delegate
		{
			// Applies the changes on the UI thread
			MediaItems = new ObservableCollection<MusicItemViewModel>(mediaItemList);
			OnPropertyChanged("MediaItems");
		};

		// ApplicationIdle priority delays filling the list until the dispatcher has finished its
		// pending work, so the screen appears first and the songs appear afterwards. Until then
		// MediaItems is the empty collection set just before.
		_callerDispatcher.BeginInvoke(methodMediaItemsPropertySetter, DispatcherPriority.ApplicationIdle, new object[0]);
	}
	
	private void NotificationDeleteAll()
	{
		_notificationDialog = new NotificationDialog();
		_notificationDialog.Title = Strings.LocalizedText23();
		_notificationDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
		_notificationDialog.Message.Text = Strings.LocalizedText22();
		var dialog = new NotificationDialogViewModel();
		dialog.AddClosedHandler(DeleteAllClose);
		_notificationDialog.DataContext = dialog;
		_notificationDialog.ShowDialog();
	}
	
	private void NotificationDeleteMissing()
	{
		_notificationDialog = new NotificationDialog();
		_notificationDialog.Title = Strings.LocalizedText25();
		_notificationDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
		_notificationDialog.Message.Text = Strings.LocalizedText24();
		var dialog = new NotificationDialogViewModel();
		dialog.AddClosedHandler(DeleteMissingClose);
		_notificationDialog.DataContext = dialog;
		_notificationDialog.ShowDialog();
	}
	
	private void NotificationDeleteSelected()
	{
		_notificationDialog = new NotificationDialog();
		_notificationDialog.Title = Strings.LocalizedText27();
		_notificationDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
		_notificationDialog.Message.Text = Strings.LocalizedText26();
		var dialog = new NotificationDialogViewModel();
		dialog.AddClosedHandler(DeleteSelectedClose);
		_notificationDialog.DataContext = dialog;
		_notificationDialog.ShowDialog();
	}
	
	private void NotificationRemoveSelected()
	{
		_notificationDialog = new NotificationDialog();
		_notificationDialog.Title = Strings.LocalizedText27();
		_notificationDialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
		_notificationDialog.Message.Text = Strings.LocalizedText26();
		var dialog = new NotificationDialogViewModel();
		dialog.AddClosedHandler(RemoveSelectedClose);
		_notificationDialog.DataContext = dialog;
		_notificationDialog.ShowDialog();
	}
	
	#endregion

	#region ICommand

	#region ClearSearchCommand

	public ICommand ClearSearchCommand
	{
		get
		{
			if (_clearSearchCommand == null)
			{
				_clearSearchCommand = new RelayCommand(ClearSearchExecute, ClearSearchCanExecute);
			}
			
			return _clearSearchCommand;
		}
	}
	
	/// <summary>
	/// Executes the clear search functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void ClearSearchExecute(object parameter)
	{
		LoadMediaItems();
	}

	/// <summary>
	/// Determines whether this instance [can clear search execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can clear search execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool ClearSearchCanExecute(object parameter)
	{
		return HasSearchText();
	}

	#endregion

	#region SearchCommand

	public ICommand SearchCommand
	{
		get
		{
			if (_searchCommand == null)
			{
				_searchCommand = new RelayCommand(SearchExecute, SearchCanExecute);
			}
			
			return _searchCommand;
		}
	}
	
	/// <summary>
	/// Executes the search functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void SearchExecute(object parameter)
	{
		SearchMedia();
	}

	/// <summary>
	/// Determines whether this instance [can search execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can search execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool SearchCanExecute(object parameter)
	{
		return HasSearchText();
	}

	#endregion

	#region SelectAllCommand

	public ICommand SelectAllCommand
	{
		get
		{
			if (_selectAllCommand == null)
			{
				_selectAllCommand = new RelayCommand(SelectAllExecute, SelectAllCanExecute);
			}

			return _selectAllCommand;
		}
	}

	/// <summary>
	/// Executes the select all functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void SelectAllExecute(object parameter)
	{
		SelectAll();
	}

	/// <summary>
	/// Determines whether this instance [can select all execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can select all execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool SelectAllCanExecute(object parameter)
	{
		return HasMediaItems();
	}

	#endregion

	#region DeselectAllCommand

	public ICommand DeselectAllCommand
	{
		get
		{
			if (_deselectAllCommand == null)
			{
				_deselectAllCommand = new RelayCommand(DeselectAllExecute, DeselectAllCanExecute);
			}

			return _deselectAllCommand;
		}
	}

	/// <summary>
	/// Executes the deselect all functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void DeselectAllExecute(object parameter)
	{
		DeselectAll();
	}

	/// <summary>
	/// Determines whether this instance [can deselect all execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can deselect all execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool DeselectAllCanExecute(object parameter)
	{
		return HasItemsSelected();
	}

	#endregion

	#region AddSelectedCommand

	public ICommand AddSelectedCommand
	{
		get
		{
			if (_addSelectedCommand == null)
			{
				_addSelectedCommand = new RelayCommand(AddSelectedExecute, AddSelectedCanExecute);
			}

			return _addSelectedCommand;
		}
	}

	/// <summary>
	/// Executes the add selected functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void AddSelectedExecute(object parameter)
	{
		AddSelected();
	}

	/// <summary>
	/// Determines whether this instance [can add selected execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can add selected execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool AddSelectedCanExecute(object parameter)
	{
		return HasMusicItemsSelected();
	}
	
	#endregion
	
	#region AddSelectedToNewPlaylistCommand
	
	public ICommand AddSelectedToNewPlaylistCommand
	{
		get
		{
			if (_addSelectedToNewPlaylistCommand == null)
			{
				_addSelectedToNewPlaylistCommand = new RelayCommand(AddSelectedToNewPlaylistExecute, AddSelectedToNewPlaylistCanExecute);
			}

			return _addSelectedToNewPlaylistCommand;
		}
	}
	
	/// <summary>
	/// Executes the add selected to new playlist functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void AddSelectedToNewPlaylistExecute(object parameter)
	{
		AddSelectedToNewPlaylist();
	}
	
	/// <summary>
	/// Determines whether this instance [can add selected to new playlist execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can add selected to new playlist execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool AddSelectedToNewPlaylistCanExecute(object parameter)
	{
		return HasMusicItemsSelected();
	}
	
	#endregion

	#region ShowMusicPlayerCommand

	public ICommand ShowMusicPlayerCommand
	{
		get
		{
			if (_showMusicPlayerCommand == null)
			{
				_showMusicPlayerCommand = new RelayCommand(MusicPlayerExecute, ShowMusicPlayerCanExecute);
			}

			return _showMusicPlayerCommand;
		}
	}
	
	/// <summary>
	/// Executes the show music player functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void MusicPlayerExecute(object parameter)
	{
		ShowMusicPlayer();
	}

	/// <summary>
	/// Determines whether this instance [can show music player execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can show music player execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool ShowMusicPlayerCanExecute(object parameter)
	{
		return HasMusicItemsToPlay();
	}

	#endregion
	
	#region SortByTitleCommand
	
	public ICommand SortByTitleCommand
	{
		get
		{
			if (_sortByTitleCommand == null)
			{
				_sortByTitleCommand = new RelayCommand(SortByTitleExecute, SortByTitleCanExecute);
			}

			return _sortByTitleCommand;
		}
	}
	
	/// <summary>
	/// Executes the sort by title functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void SortByTitleExecute(object parameter)
	{
		SortByTitle();
	}
	
	/// <summary>
	/// Determines whether this instance [can sort by title execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can sort by title execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool SortByTitleCanExecute(object parameter)
	{
		return HasMediaItems();
	}
	
	#endregion
	
	#region SortByAlbumCommand
	
	public ICommand SortByAlbumCommand
	{
		get
		{
			if (_sortByAlbumCommand == null)
			{
				_sortByAlbumCommand = new RelayCommand(SortByAlbumExecute, SortByAlbumCanExecute);
			}

			return _sortByAlbumCommand;
		}
	}
	
	/// <summary>
	/// Executes the sort by album execute.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void SortByAlbumExecute(object parameter)
	{
		SortByAlbum();
	}
	
	/// <summary>
	/// Determines whether this instance [can sort by album execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can sort by album execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool SortByAlbumCanExecute(object parameter)
	{
		return HasMediaItems();
	}
	
	#endregion
	
	#region SortByGenreCommand
	
	public ICommand SortByGenreCommand
	{
		get
		{
			if (_sortByGenreCommand == null)
			{
				_sortByGenreCommand = new RelayCommand(SortByGenreExecute, SortByGenreCanExecute);
			}

			return _sortByGenreCommand;
		}
	}
	
	/// <summary>
	/// Executes the sort by genre execute.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void SortByGenreExecute(object parameter)
	{
		SortByGenre();
	}
	
	/// <summary>
	/// Determines whether this instance [can sort by genre execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can sort by genre execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool SortByGenreCanExecute(object parameter)
	{
		return HasMediaItems();
	}
	
	#endregion

	#region RenameCommand

	public ICommand RenameCommand
	{
		get
		{
			if (_renameCommand == null)
			{
				_renameCommand = new RelayCommand(RenameExecute, RenameCanExecute);
			}

			return _renameCommand;
		}
	}

	/// <summary>
	/// Executes the rename functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void RenameExecute(object parameter)
	{
		ShowInputDialog();
	}

	/// <summary>
	/// Determines whether this instance [can rename execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can rename execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool RenameCanExecute(object parameter)
	{
	    return HasPlaylist();
	}

	#endregion
	
	#region DeleteSelectedAndSaveCommand

	public ICommand DeleteSelectedAndSaveCommand
	{
		get
		{
			if (_deleteSelectedAndSaveCommand == null)
			{
				// This command shows a confirmation first; only after confirming are the selected
				// songs removed and the library saved.
				_deleteSelectedAndSaveCommand = new RelayCommand(NotificationRemoveSelectedExecute, RemoveSelectedCanExecute);
			}
			
			return _deleteSelectedAndSaveCommand;
		}
	}
	
	/// <summary>
	/// Executes the delete selected and save functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void NotificationRemoveSelectedExecute(object parameter)
	{
		NotificationRemoveSelected();
	}

	/// <summary>
	/// Determines whether this instance [can remove selected execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can remove selected execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool RemoveSelectedCanExecute(object parameter)
	{
		if (!HasItemsSelected())
		{
			return false;
		}

		return true;
	}

	#endregion
	
	#region DeleteSelectedCommand

	public ICommand DeleteSelectedCommand
	{
		get
		{
			if (_deleteSelectedCommand == null)
			{
				// Unlike the command above, this one removes the selected songs after confirmation
				// but does not save the library.
				_deleteSelectedCommand = new RelayCommand(NotificationDeleteSelectedExecute, DeleteSelectedCanExecute);
			}
			
			return _deleteSelectedCommand;
		}
	}
	
	/// <summary>
	/// Executes the delete selected functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void NotificationDeleteSelectedExecute(object parameter)
	{
		NotificationDeleteSelected();
	}

	/// <summary>
	/// Determines whether this instance [can delete selected execute] the specified parameter.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	/// <returns>
	/// 	<c>true</c> if this instance [can delete selected execute] the specified parameter; otherwise, <c>false</c>.
	/// </returns>
	private bool DeleteSelectedCanExecute(object parameter)
	{
		if (!HasItemsSelected())
		{
			return false;
		}

		return true;
	}

	#endregion

	#region DeleteMissingCommand

	public ICommand DeleteMissingCommand
	{
		get
		{
			if (_deleteMissingCommand == null)
			{
				// No can-execute check is given, so this command stays enabled even when no song
				// is missing.
				_deleteMissingCommand = new RelayCommand(NotificationDeleteMissingExecute);
			}

			return _deleteMissingCommand;
		}
	}

	/// <summary>
	/// Executes the missing remove functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void NotificationDeleteMissingExecute(object parameter)
	{
		NotificationDeleteMissing();
	}

	#endregion

	#region DeleteAllCommand

	public ICommand DeleteAllCommand
	{
		get
		{
			if (_deleteAllCommand == null)
			{
				// No can-execute check is given, so this command stays enabled even when the list
				// is empty.
				_deleteAllCommand = new RelayCommand(NotificationDeleteAllExecute);
			}

			return _deleteAllCommand;
		}
	}

	/// <summary>
	/// Executes the delete all functionality.
	/// </summary>
	/// <param name="parameter">The parameter.</param>
	private void NotificationDeleteAllExecute(object parameter)
	{
		NotificationDeleteAll();
	}

	#endregion
	
	#endregion

	#region EventHandling

	/// <summary>
	/// Handles the Closed event of the DeleteAllNotificationWindow.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void DeleteAllClose(object sender, EventArgs e)
	{
		var dialog = sender as ValidatedDialogViewModel;
		// The handler is removed first so that a later close of the same dialog cannot run the
		// deletion again.
		dialog.RemoveClosedHandler(DeleteAllClose);
		
		// The list and playlist are cleared only when the user confirmed; either way the dialog is
		// closed below.
		if (dialog.GetIsConfirmed())
		{
			ClearAll();
		}
		
		// The data context is cleared before closing so the closed window no longer holds the
		// dialog view model.
		_notificationDialog.DataContext = null;
		_notificationDialog.Close();
	}

	/// <summary>
	/// Handles the Closed event of the DeleteMissingNotificationWindow.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void DeleteMissingClose(object sender, EventArgs e)
	{
		var dialog = sender as ValidatedDialogViewModel;
		dialog.RemoveClosedHandler(DeleteMissingClose);
		
		if (dialog.GetIsConfirmed())
		{
			DeleteMissing();
		}
		
		_notificationDialog.DataContext = null;
		_notificationDialog.Close();
	}
	
	/// <summary>
	/// Handles the Closed event of the DeleteSelectedWindow.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void DeleteSelectedClose(object sender, EventArgs e)
	{
		var dialog = sender as ValidatedDialogViewModel;
		dialog.RemoveClosedHandler(DeleteSelectedClose);
		
		if (dialog.GetIsConfirmed())
		{
			DeleteSelected();
		}
		
		_notificationDialog.DataContext = null;
		_notificationDialog.Close();
	}

	/// <summary>
	/// Handles the Closed event of the RemoveSelectedWindow.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void RemoveSelectedClose(object sender, EventArgs e)
	{
		var dialog = sender as ValidatedDialogViewModel;
		dialog.RemoveClosedHandler(RemoveSelectedClose);
		
		if (dialog.GetIsConfirmed())
		{
			DeleteSelectedAndSave();
		}
		
		_notificationDialog.DataContext = null;
		_notificationDialog.Close();
	}
	
	/// <summary>
	/// Called when mediaRemoved for this musicRepository instance.
	/// </summary>
	private void OnRemovedMedia(object sender, MediaRemovedEventArgs args)
	{
		var mediaItemViewModel = MediaItems.FirstOrDefault(vm => vm.FilePath == args.FilePath);

		if (mediaItemViewModel != null)
		{
			MediaItems.Remove(mediaItemViewModel);
		}
	}
	
	/// <summary>
	/// Handles the Closed event of the input dialog.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	private void InputDialogClosed(object sender, EventArgs e)
	{
		var dialog = sender as InputDialogViewModel;
		dialog.RemoveClosedHandler(InputDialogClosed);

		// The playlist is renamed only on confirmation. SetDisplayName ignores a name equal to the
		// current one.
		if (dialog.GetIsConfirmed())
		{
			// This writes the new name straight into the playlist object; saving it is left to
			// whoever persists the playlist.
			SetDisplayName(dialog.Input);
		}

		_inputDialogView.Close();
	}

	/// <summary>
	/// Handles the Closed event of the music player window.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.Windows.EventArgs"/> instance containing the event data.</param>
	private void MusicPlayerViewClosed(object sender, EventArgs e)
	{
		var window = sender as MusicPlayerView;
		_isMusicPlayerOpen = false;
		// Selection is cleared when the player closes, so the next playback starts from an empty
		// selection.
		DeselectAll();
		// The handler is detached before Close so this view model is not kept alive by the closed
		// window.
		window.Closed -= MusicPlayerViewClosed;
		window.Close();
	}
	
	#endregion
	
	#region Cleanup
	
	/// <summary>
	/// Allows ViewModel to do own cleanup.
	/// </summary>
	protected override void OnDispose()
	{
		_mediaRepository.MediaRemoved -= OnRemovedMedia;
	}
	
	#endregion
	
	#region IDataErrorInfo implementation

	public string Error
	{
		get
		{
			// No property is ever reported as invalid.
			return string.Empty;
		}
	}

	public string this[string propertyName]
	{
		get
		{
			return string.Empty;
		}
	}

	#endregion
}
