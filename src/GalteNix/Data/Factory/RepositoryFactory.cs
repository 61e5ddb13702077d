/*
 * Hands out the shared repositories and the logger. Each Lazy field builds its object on the first
 * read of its property and returns that same object afterwards, so nothing is built until
 * something asks for it. DataFile makes sure the data folder exists before giving a path. Media
 * repositories are the exception: a new one is made for each playlist.
 */
using System;
using System.IO;
using GalteNix.Core.Domain.Library;
using GalteNix.Data.Calendar;
using GalteNix.Data.Library;
using GalteNix.Data.Localization;
using GalteNix.Data.Logging;
using GalteNix.Data.Media;
using GalteNix.Data.Scheduling;
using GalteNix.Data.Settings;

namespace GalteNix.Data.Factory
{
    /// <summary>
    /// Makes one instance of each repository on first use, with its file in the data folder.
    /// </summary>
    public static class RepositoryFactory
    {
        /// <summary>
        /// In its default mode, Lazy builds each value once, even when threads race on the first
        /// read.
        /// </summary>
        private static readonly Lazy<Logger> logging = new Lazy<Logger>(() => new Logger(DataFile("log.txt")));
        private static readonly Lazy<SettingsRepository> settings = new Lazy<SettingsRepository>(() => new SettingsRepository(DataFile("settings.xml")));
        private static readonly Lazy<ScheduleRepository> schedules = new Lazy<ScheduleRepository>(() => new ScheduleRepository(DataFile("schedules.xml")));
        private static readonly Lazy<LibraryRepository> library = new Lazy<LibraryRepository>(() => new LibraryRepository(DataFile("library.xml")));
        private static readonly Lazy<CalendarRepository> calendar = new Lazy<CalendarRepository>(() => new CalendarRepository(DataFile("calendar.xml")));

        public static Logger GetLoggingInstance
        {
            get { return logging.Value; }
        }

        /// <summary>
        /// Localization and settings share one SettingsRepository instance, built from
        /// settings.xml.
        /// </summary>
        public static ILocalizationRepository GetLocalizationRepoInstance
        {
            get { return settings.Value; }
        }

        public static ISettingsRepository GetSettingsRepoInstance
        {
            get { return settings.Value; }
        }

        public static IScheduleRepository GetScheduleRepoInstance
        {
            get { return schedules.Value; }
        }

        public static ILibraryRepository GetLibraryRepoInstance
        {
            get { return library.Value; }
        }

        public static ICalendarRepository GetCalendarRepoInstance
        {
            get { return calendar.Value; }
        }

        /// <summary>
        /// Not cached: each call wraps the given playlist in a new MediaRepository.
        /// </summary>
        public static IMediaRepository GetMediaRepository(Playlist playlist)
        {
            return new MediaRepository(playlist);
        }

        /// <summary>
        /// The data folder is ApplicationConstants.ConfigText1 under the user's application data.
        /// </summary>
        private static string DataFile(string name)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ApplicationConstants.ConfigText1);
            // CreateDirectory does nothing when the folder already exists, so it can run on every
            // call, and it also makes any missing parent folders.
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }
    }
}
