/*
 * Declares the localization repository, which exposes the user settings, and reads the program
 * name from string resources on each access.
 */
using GalteNix.Data.Settings;

namespace GalteNix.Data.Localization
{
    public interface ILocalizationRepository
    {
        UserSettings Settings { get; }
    }

    public static class StringResources
    {
        public static string ProgramName
        {
            // Looked up anew on every read, in the resource culture current at that moment.
            get { return Strings.GetResourceManager().GetString("ProgramName", Strings.GetResourceCulture()); }
        }
    }
}
