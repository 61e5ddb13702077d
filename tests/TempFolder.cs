using System;
using System.IO;

/// <summary>
/// A folder of its own for each test's data files, removed after the test.
/// </summary>
public abstract class TempFolder : IDisposable
{
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    protected TempFolder()
    {
        Directory.CreateDirectory(Folder);
    }

    protected string PathOf(string name)
    {
        return Path.Combine(Folder, name);
    }

    public void Dispose()
    {
        Directory.Delete(Folder, true);
    }
}
