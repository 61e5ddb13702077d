/*
 * Exercises the schedule, library, media, settings and logging stores against real files in a
 * per-test temporary folder, supplied by the TempFolder base through PathOf. The persistence tests
 * follow one pattern. They write through one repository instance, save, then build a second
 * instance on the same path, so the checks read only what reached the disk. The other tests pin
 * the in-memory rules the views depend on: which events fire and how often, how categories and
 * time spans are derived, and which songs are flagged missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalteNix.Core.Domain.Library;
using GalteNix.Core.Domain.Media;
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Library;
using GalteNix.Data.Logging;
using GalteNix.Data.Media;
using GalteNix.Data.Scheduling;
using GalteNix.Data.Settings;
using Xunit;

/// <summary>
/// The repositories on files of their own: what is saved comes back, and the rules the views rest on.
/// </summary>
public class StorageTests : TempFolder
{
    [Fact]
    public void SchedulesSurviveAReload()
    {
        ScheduleRepository schedules = new ScheduleRepository(PathOf("schedules.xml"));
        // A path with no file behind it yet must load as an empty store rather than fail.
        Assert.Empty(schedules.GetSchedules());
        Schedule schedule = new Schedule { Name = "Church", Category = "Sunday", IsDirty = true };
        schedule.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(10), PlaylistName = "Bells", ScheduleName = "Church" });
        schedules.AddSchedule(schedule);
        schedules.Save();

        Schedule stored = new ScheduleRepository(PathOf("schedules.xml")).GetScheduleByName("Church");
        Assert.Equal("Sunday", stored.Category);
        // IsDirty was set before saving but comes back false, so the flag is not carried through
        // the file and a freshly loaded schedule starts clean.
        Assert.False(stored.IsDirty);
        ScheduleEvent storedEvent = stored.ScheduleEvents.Single();
        Assert.Equal(DateTime.Today.AddHours(10), storedEvent.AlarmTime);
        Assert.Equal("Bells", storedEvent.PlaylistName);
    }

    [Fact]
    public void OnlyANewScheduleIsAddedAndADeletedOneIsReportedRemoved()
    {
        ScheduleRepository schedules = new ScheduleRepository(PathOf("schedules.xml"));
        List<Schedule> added = new List<Schedule>();
        List<ScheduleChangedEventArgs> changed = new List<ScheduleChangedEventArgs>();
        schedules.ScheduleAdded += (s, e) => added.Add(e.NewSchedule);
        schedules.ScheduleChanged += (s, e) => changed.Add(e);
        Schedule schedule = new Schedule { Name = "A" };

        schedules.AddSchedule(schedule);
        // The second add of the same instance must be ignored, since the added list ends with one
        // entry; ScheduleAdded fires only for a schedule not already held.
        schedules.AddSchedule(schedule);
        Assert.Equal(new[] { schedule }, added);
        Assert.True(schedules.ContainsSchedule(schedule));
        // A clone with the same name is not found, so membership does not rest on the name alone.
        Assert.False(schedules.ContainsSchedule((Schedule)schedule.Clone()));

        schedules.DeleteSchedule(schedule);
        // Deletion raises ScheduleChanged exactly once, with Removed, and puts the deleted
        // schedule in both the previous and current slots; the name lookup afterwards returns null
        // rather than throwing.
        ScheduleChangedEventArgs removed = changed.Single();
        Assert.Equal(ScheduleChangedAction.Removed, removed.Action);
        Assert.Same(schedule, removed.PreviousSchedule);
        Assert.Same(schedule, removed.CurrentSchedule);
        Assert.Null(schedules.GetScheduleByName("A"));
    }

    [Fact]
    public void CategoriesAreDistinctAndNullWhenNoneIsSet()
    {
        ScheduleRepository schedules = new ScheduleRepository(PathOf("schedules.xml"));
        schedules.AddSchedule(new Schedule { Name = "A", Category = " " });
        // A category of only whitespace counts as none, and with no real category the result is
        // null, not an empty list.
        Assert.Null(schedules.GetCategories());
        schedules.AddSchedule(new Schedule { Name = "B", Category = "Work" });
        schedules.AddSchedule(new Schedule { Name = "C", Category = "Work" });
        schedules.AddSchedule(new Schedule { Name = "D", Category = "Home" });
        // Duplicates collapse and the order follows first appearance: B gives Work, C repeats it,
        // D adds Home.
        Assert.Equal(new[] { "Work", "Home" }, schedules.GetCategories());
    }

    [Fact]
    public void TheTimeSpanOfAScheduleRunsFromItsFirstToItsLastEvent()
    {
        ScheduleRepository schedules = new ScheduleRepository(PathOf("schedules.xml"));
        Schedule schedule = new Schedule { Name = "Day" };
        // Events are added out of order (17, 7, 12), so the span must come from the earliest and
        // latest alarm rather than the first and last in the list: 07:00 to 17:00.
        schedule.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(17) });
        schedule.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(7) });
        schedule.ScheduleEvents.Add(new ScheduleEvent { AlarmTime = DateTime.Today.AddHours(12) });
        schedules.AddSchedule(schedule);
        schedules.AddSchedule(new Schedule { Name = "Empty" });

        ScheduleTimeSpan span = schedules.GetScheduleTimeSpan("Day");
        Assert.Equal(DateTime.Today.AddHours(7), span.StartTime);
        Assert.Equal(DateTime.Today.AddHours(17), span.EndTime);
        // An unknown name and a schedule with no events both throw instead of returning an empty
        // span.
        Assert.ThrowsAny<Exception>(() => schedules.GetScheduleTimeSpan("Night"));
        Assert.ThrowsAny<Exception>(() => schedules.GetScheduleTimeSpan("Empty"));
    }

    [Fact]
    public void AScheduleNeedsANameAndItsCloneHasItsOwnEvents()
    {
        Schedule schedule = new Schedule { Name = " " };
        Assert.False(schedule.IsValid);
        // The string indexer returns a message for Name while the name is blank, matching IsValid
        // being false.
        Assert.NotNull(schedule["Name"]);
        schedule.Name = "Named";
        Assert.True(schedule.IsValid);
        schedule.ScheduleEvents.Add(ScheduleEvent.Create());

        Schedule clone = (Schedule)schedule.Clone();
        // Changing and then clearing the clone's events must leave the original's single event at
        // its noon default, so Clone copies the events themselves and not just the list.
        clone.ScheduleEvents[0].AlarmTime = DateTime.Today;
        clone.ScheduleEvents.Clear();
        Assert.Equal(DateTime.Today.AddHours(12), schedule.ScheduleEvents.Single().AlarmTime);
    }

    [Fact]
    public void TheLibrarySurvivesAReloadWithMissingSongsFlagged()
    {
        // Only here.mp3 exists on disk and gone.mp3 is never created, so after the reload the
        // first song must read as present and the second as missing.
        File.WriteAllText(PathOf("here.mp3"), "");
        LibraryRepository library = new LibraryRepository(PathOf("library.xml"));
        // On a new file this lookup leaves Library as the only playlist name.
        Playlist playlist = library.GetPlaylistByName("Library");
        Assert.Equal(new[] { "Library" }, library.GetPlaylistNames());
        playlist.SongList.Add(new Music { Title = "Here", FilePath = PathOf("here.mp3"), Target = PathOf("here.mp3") });
        playlist.SongList.Add(new Music { Title = "Gone", FilePath = PathOf("gone.mp3"), Target = PathOf("gone.mp3") });
        library.Save();

        List<Music> songs = new LibraryRepository(PathOf("library.xml")).GetPlaylistByName("Library").SongList;
        // Song order survives the round trip.
        Assert.Equal(new[] { "Here", "Gone" }, songs.Select(m => m.Title));
        Assert.False(songs[0].IsMissing);
        Assert.True(songs[1].IsMissing);
    }

    [Fact]
    public void RemovingASongOfThePlaylistReportsItsFile()
    {
        Playlist playlist = new Playlist { Name = "P" };
        Music song = new Music { Title = "S", FilePath = "s.mp3", Target = "target:s" };
        playlist.SongList.Add(song);
        MediaRepository media = new MediaRepository(playlist);
        List<string> removed = new List<string>();
        media.MediaRemoved += (s, e) => removed.Add(e.FilePath);

        // The lookup matches on Target, not on FilePath.
        Assert.Same(song, media.GetByTargetPath("target:s"));
        media.Remove(song);
        // Removing the same song again raises nothing, and the event carries FilePath rather than
        // Target.
        media.Remove(song);
        Assert.Equal(new[] { "s.mp3" }, removed);
        Assert.Empty(media.GetAll());
    }

    [Fact]
    public void TheLanguageSurvivesAReload()
    {
        SettingsRepository settings = new SettingsRepository(PathOf("settings.xml"));
        // Without a settings file the language defaults to en-US.
        Assert.Equal("en-US", settings.Settings.Language);
        settings.Settings.Language = "de-DE";
        settings.SavePreferences();
        Assert.Equal("de-DE", new SettingsRepository(PathOf("settings.xml")).Settings.Language);
    }

    [Fact]
    public void TheLogLevelChoosesWhatIsWritten()
    {
        Logger logger = new Logger(PathOf("log.txt"));
        logger.LogStatus("status one");
        logger.LogException(new InvalidOperationException("failure one"));
        // At the starting level the exception is written but the status line is not. Level 2 lets
        // status through, and level 0 then keeps even exceptions out, as the four checks below
        // confirm.
        logger.loggingLevel = 2;
        logger.LogStatus("status two");
        logger.loggingLevel = 0;
        logger.LogException(new InvalidOperationException("failure two"));

        string log = File.ReadAllText(PathOf("log.txt"));
        Assert.DoesNotContain("status one", log);
        Assert.Contains("failure one", log);
        Assert.Contains("status two", log);
        Assert.DoesNotContain("failure two", log);
    }
}
