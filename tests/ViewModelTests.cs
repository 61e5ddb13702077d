/*
 * Drives the scheduling view models and helpers directly, with no window: an event editor over a
 * real library file, a song row, two dialogs, the timer-based notifier, the hour formatter and the
 * localized texts. Editors are checked by what they write back into the wrapped domain object and
 * which events they raise. Dialogs are checked by whether their commands can run and how often
 * they signal closing. The notifier tests wait on a ManualResetEventSlim with a timeout, so a
 * callback that never comes fails the test instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using GalteNix.Client.ViewModel.Scheduling;
using GalteNix.Core.Domain.Media;
using GalteNix.Core.Domain.Scheduling;
using GalteNix.Data.Library;
using Xunit;

/// <summary>
/// The view models and helpers that run without WPF's windows.
/// </summary>
public class ViewModelTests : TempFolder
{
    [Fact]
    public void AnEventEditorRaisesItsActionsAndWritesItsTime()
    {
        LibraryRepository library = new LibraryRepository(PathOf("library.xml"));
        // On a fresh library this lookup is what puts Bells among the names the editor lists
        // below.
        library.GetPlaylistByName("Bells");
        ScheduleEvent scheduleEvent = ScheduleEvent.Create();
        ScheduleEventViewModel editor = new ScheduleEventViewModel(scheduleEvent, library, null);
        // ScheduleEvent.Create sets the alarm at noon today, which the editor shows as hour 12
        // with PM set.
        Assert.Equal("12", editor.Hour);
        Assert.True(editor.IsPM);
        Assert.Equal(new[] { "Bells" }, editor.PlaylistNames);
        List<ScheduleEventChangedAction> actions = new List<ScheduleEventChangedAction>();
        editor.ScheduleEventCollectionChanged += (s, e) => actions.Add(e.Action);

        editor.ParentSchedule = "Morning";
        editor.PlaylistName = "Bells";
        // IsPM is cleared before the hour is set, so 9 is read as morning: 09:05.
        editor.IsPM = false;
        editor.Hour = "9";
        editor.Minute = "05";
        Assert.Equal(DateTime.Today.AddHours(9).AddMinutes(5), scheduleEvent.AlarmTime);
        // Turning PM back on rewrites the stored time at once, 9 plus 12 giving 21:05, without the
        // hour being set again.
        editor.IsPM = true;
        Assert.Equal(DateTime.Today.AddHours(21).AddMinutes(5), scheduleEvent.AlarmTime);
        Assert.Equal("Morning", scheduleEvent.ScheduleName);
        Assert.Equal("Bells", scheduleEvent.PlaylistName);

        Assert.Equal(ScheduleEventEditMode.New, editor.CurrentMode);
        // Each command raises one ScheduleEventCollectionChanged with its own action, in call
        // order; Edit also moves the editor from New to Edit mode.
        editor.AddCommand.Execute(null);
        editor.EditCommand.Execute(null);
        Assert.Equal(ScheduleEventEditMode.Edit, editor.CurrentMode);
        editor.CancelEditCommand.Execute(null);
        editor.DeleteCommand.Execute(null);
        Assert.Equal(new List<ScheduleEventChangedAction> { ScheduleEventChangedAction.Add, ScheduleEventChangedAction.Edit, ScheduleEventChangedAction.CancelEdit, ScheduleEventChangedAction.Delete }, actions);
        // With no library the editor lists no playlists rather than failing.
        Assert.Empty(new ScheduleEventViewModel(ScheduleEvent.Create(), null, null).PlaylistNames);
    }

    [Fact]
    public void ASongRowNotifiesItsSelectionAndMissingState()
    {
        MusicItemViewModel row = new MusicItemViewModel(new Music { FilePath = "a.mp3" });
        List<string> changed = new List<string>();
        row.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
        row.IsSelected = true;
        row.Missing = true;
        // Each setter raises PropertyChanged under its own property name, in the order the
        // properties were set.
        Assert.Equal(new[] { "IsSelected", "Missing" }, changed);
        Assert.Equal("a.mp3", row.FilePath);
        // The row reports no error for Title as an empty string, not as null.
        Assert.Equal(string.Empty, ((IDataErrorInfo)row)["Title"]);
    }

    [Fact]
    public void TheInputDialogAcceptsTextOnlyAndReportsItsAnswer()
    {
        InputDialogViewModel dialog = new InputDialogViewModel();
        Assert.False(dialog.IsValid);
        dialog.Input = "   ";
        // Whitespace alone is not accepted as input, so OK stays disabled.
        Assert.False(dialog.OkCommand.CanExecute(null));
        dialog.Input = "Evening";
        Assert.True(dialog.OkCommand.CanExecute(null));
        int closed = 0;
        dialog.AddClosedHandler((s, e) => closed++);
        dialog.OkCommand.Execute(null);
        Assert.True(dialog.GetIsConfirmed());
        dialog.CancelCommand.Execute(null);
        Assert.False(dialog.GetIsConfirmed());
        // OK and Cancel both close the dialog, each firing the handler once, and GetIsConfirmed
        // follows the last command run.
        Assert.Equal(2, closed);
        Assert.True(new NotificationDialogViewModel().IsValid);
    }

    [Fact]
    public void TheNameEntryNeedsANameAndClosesOnOkOrCancel()
    {
        NameEntryViewModel entry = new NameEntryViewModel();
        IDataErrorInfo errors = entry;
        Assert.False(entry.OkCommand.CanExecute(null));
        Assert.NotNull(errors["Name"]);
        entry.Name = "Evening";
        Assert.True(entry.OkCommand.CanExecute(null));
        // Unlike the song row, a valid name here gives a null error message.
        Assert.Null(errors["Name"]);
        int closed = 0;
        entry.AddRequestCloseHandler((s, e) => closed++);
        entry.OkCommand.Execute(null);
        entry.CancelCommand.Execute(null);
        Assert.Equal(2, closed);
    }

    [Fact]
    public void TheNotifierRaisesItsHandlersOnceTheDeadlineHasPassed()
    {
        DelayedNotifier notifier = new DelayedNotifier();
        DateTime raisedAt = DateTime.MinValue;
        ManualResetEventSlim raised = new ManualResetEventSlim();
        notifier.AddCompletedHandler((s, e) => { raisedAt = DateTime.Now; raised.Set(); });
        DateTime deadline = DateTime.Now.AddMilliseconds(300);
        // The deadline lies 300 ms ahead, and the check below lets the handler fire up to 50 ms
        // early, leaving room for clock granularity.
        notifier.SetDeadline(deadline);
        notifier.Start();
        Assert.True(raised.Wait(TimeSpan.FromSeconds(10)));
        Assert.True(raisedAt >= deadline.AddMilliseconds(-50));
    }

    [Fact]
    public void APassedDeadlineRaisesAtOnce()
    {
        DelayedNotifier notifier = new DelayedNotifier();
        ManualResetEventSlim raised = new ManualResetEventSlim();
        notifier.AddCompletedHandler((s, e) => raised.Set());
        // Start with no SetDeadline call still raises the handler within five seconds.
        notifier.Start();
        Assert.True(raised.Wait(TimeSpan.FromSeconds(5)));
    }

    [Theory]
    [InlineData("3", false, "03")]
    [InlineData("3", true, "15")]
    [InlineData("12", false, "00")]
    [InlineData("12", true, "12")]
    [InlineData("13", true, "13")]
    [InlineData("", true, "")]
    public void FormatHourGivesTheTwentyFourHourValue(string hour, bool isPM, string expected)
    {
        Assert.Equal(expected, UiHelpers.FormatHour(hour, isPM));
    }

    [Fact]
    public void EveryTextTheCodeReadsHasAValue()
    {
        // Each entry is called rather than read up front, so a missing resource shows up as null
        // or empty at the check below.
        Func<string>[] texts =
        {
            Strings.LocalizedText02, Strings.LocalizedText04, Strings.LocalizedText05, Strings.LocalizedText06,
            Strings.LocalizedText09, Strings.LocalizedText10, Strings.LocalizedText17, Strings.LocalizedText22,
            Strings.LocalizedText23, Strings.LocalizedText24, Strings.LocalizedText25, Strings.LocalizedText26,
            Strings.LocalizedText27, Strings.LocalizedText33, Strings.LocalizedText34, Strings.LocalizedText43,
            Strings.LocalizedText64, Strings.LocalizedText65, Strings.LocalizedText66, Strings.LocalizedText67,
            Strings.LocalizedText82, Strings.LocalizedText83, Strings.LocalizedText84,
            () => Strings.PlaylistName, () => Strings.EnterPlaylistName, () => GalteNix.Data.Localization.StringResources.ProgramName
        };
        foreach (Func<string> text in texts)
        {
            Assert.False(string.IsNullOrEmpty(text()));
        }

        // The format text must carry a {0} slot that takes the schedule name.
        Assert.Equal("Delete the schedule 'Night'?", string.Format(Strings.LocalizedText66(), "Night"));
    }
}
