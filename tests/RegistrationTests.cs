/*
 * Runs the registration view models over a real Registration and the licence client built with
 * this program, through which no installation is licensed: activations and imported licences are
 * refused, and the install key is made once and kept. The tests follow the paths the app takes
 * between windows: from the online dialog to the status window, from unlock to the offline dialog,
 * from cancel to the end of the program, and from the demo request back through a state-changed
 * event. The key checks rest on the 36-character length of the key the client makes.
 */
using System;
using System.IO;
using System.Threading;
using GalteNix.Core.Domain.KeyManagement;
using Xunit;

/// <summary>
/// The registration windows' view models over the program's Registration, which asks the licence
/// stand-in: it refuses every activation.
/// </summary>
public class RegistrationTests : TempFolder
{
    [Fact]
    public void OnlineActivationIsRefusedAndTheStatusThenEndsTheProgram()
    {
        // No installation is registered through this client, so the static check is false.
        Assert.False(RegistrationViewModel.IsRegistered());
        Registration registration = new Registration();
        RegistrationViewModel online = new RegistrationViewModel(registration);
        int closed = 0;
        online.AddClosedHandler((s, e) => closed++);

        online.ActivateCommand.Execute(null);

        // One command raises exactly one closed event.
        Assert.Equal(1, closed);
        // A refused activation still reports the window closed; only Activated carries the
        // refusal.
        Assert.True(online.IsWindowClosed());
        Assert.False(online.IsUnlockRequested());
        Assert.False(online.Activated);
        Assert.Contains("refused", online.Message);

        // App shows the status with the answer; closing it with Activated false ends the program.
        ActivationViewModel status = new ActivationViewModel(registration);
        // The status model does not ask again; it is given the online answer.
        status.Activated = online.Activated;
        bool statusClosed = false;
        status.AddClosedHandler((s, e) => statusClosed = true);
        status.CloseCommand.Execute(null);
        Assert.True(statusClosed);
        // Both models read Message from the same Registration, so the texts match.
        Assert.Equal(online.Message, status.Message);
        Assert.False(status.Activated);
    }

    [Fact]
    public void UnlockCarriesTheKeyToTheOfflineDialogAndCancelEndsTheProgram()
    {
        Registration registration = new Registration();
        RegistrationViewModel online = new RegistrationViewModel(registration);
        online.UnlockCommand.Execute(null);
        Assert.True(online.IsWindowClosed());
        Assert.True(online.IsUnlockRequested());

        LicenseViewModel offline = new LicenseViewModel(registration);
        offline.InstallKey = online.InstallKey;
        // The key taken from the online model already has the valid length, so it passes over
        // unchanged.
        Assert.True(offline.IsValidLength);

        RegistrationViewModel cancelled = new RegistrationViewModel(new Registration());
        cancelled.CancelCommand.Execute(null);
        // Cancel reports the window as not closed, which is the case that ends the program.
        Assert.False(cancelled.IsWindowClosed());
        Assert.False(cancelled.IsUnlockRequested());
    }

    [Fact]
    public void OfflineKeyIsTrimmedCheckedExportedAndTheImportedLicenceRefused()
    {
        LicenseViewModel offline = new LicenseViewModel(new Registration());
        string key = new LicenseInfo().Key;
        // Leading and trailing spaces are trimmed on set, as the next assertion shows.
        offline.InstallKey = "  " + key + " ";
        Assert.Equal(key, offline.InstallKey);
        Assert.True(offline.IsValidLength);
        Assert.True(offline.CanExport());

        offline.Export(PathOf("key.txt"));
        // The export file holds the key alone, with no line break.
        Assert.Equal(key, File.ReadAllText(PathOf("key.txt")));

        File.WriteAllText(PathOf("licence.txt"), "a licence");
        bool closed = false;
        offline.AddClosedHandler((s, e) => closed = true);
        // Any text reaches the client's unlock, which refuses it, yet the dialog still closes.
        offline.Import(PathOf("licence.txt"));
        Assert.True(closed);
        Assert.True(offline.IsWindowClosed());
        Assert.False(offline.Activated);
        Assert.Contains("refused", offline.Message);
    }

    [Fact]
    public void AKeyOfAnotherLengthCanBeNeitherExportedNorImported()
    {
        LicenseViewModel offline = new LicenseViewModel(new Registration());
        // Seven characters against the 36 required, so validation, export and import all reject
        // it.
        offline.InstallKey = "ABC-123";
        Assert.False(offline.IsValidLength);
        Assert.False(offline.CanExport());
        Assert.False(offline.CanImport());
        // Null counts as invalid instead of raising an error.
        Assert.False(offline.ValidateLength(null));
    }

    [Fact]
    public void ADemoRequestWithoutEmailAnswersWithItsMessage()
    {
        DemoRequestViewModel demo = new DemoRequestViewModel();
        ManualResetEventSlim changed = new ManualResetEventSlim();
        demo.AddStateChangedHandler((s, e) => changed.Set());

        demo.RequestDemoCommand.Execute(null);

        // The answer may arrive asynchronously, so the test waits up to ten seconds for the
        // state-changed event.
        Assert.True(changed.Wait(TimeSpan.FromSeconds(10)));
        // An empty address brings this message back and no activation.
        Assert.Equal("Please enter an e-mail address.", demo.Message);
        Assert.False(demo.IsActivated());
        Assert.False(demo.IsBusy());
        // App shows the status window for a request that ran.
        Assert.True(demo.IsRequesting());
    }

    [Fact]
    public void CancellingTheDemoDialogSendsBackToRegistration()
    {
        DemoRequestViewModel demo = new DemoRequestViewModel();
        bool changed = false;
        demo.AddStateChangedHandler((s, e) => changed = true);
        demo.CancelCommand.Execute(null);
        Assert.True(changed);
        // Cancelling leaves IsRequesting false, which is how the app knows to go back to
        // registration.
        Assert.False(demo.IsRequesting());
    }

    [Fact]
    public void AboutShowsTheLicenceOfThisInstallation()
    {
        LicenseInfo info = new LicenseInfo();
        // The version is the assembly version in all four parts.
        Assert.Equal(typeof(LicenseInfo).Assembly.GetName().Version.ToString(4), info.Version);
        Assert.Equal(Strings.LocalizedText06(), info.Title);
        // 36 is the length of a Guid in D form, which the client upper-cases and stores.
        Assert.Equal(36, info.Key.Length);
        // The key is made once and kept: the registration sees the same one.
        Assert.Equal(info.Key, new LicenseInfo().Key);
        Assert.Equal(info.Key, new Registration().InstallKey);
        // The client reports an empty customer name and zero installs.
        Assert.Equal(string.Empty, info.GetCustomerName());
        Assert.Equal(0, info.GetInstallCount());
    }
}
