using GalteNix.Data.Localization;

namespace GalteNix.Data.Settings
{
    public interface ISettingsRepository
    {
        void SavePreferences();
    }

    /// <summary>
    /// The stored preferences.
    /// </summary>
    public class UserSettings
    {
        public UserSettings()
        {
            Language = "en-US";
        }

        public string Language { get; set; }
    }

    /// <summary>
    /// The preferences in settings.xml; it serves as the localization repository too.
    /// </summary>
    public sealed class SettingsRepository : ISettingsRepository, ILocalizationRepository
    {
        private readonly string _path;

        public SettingsRepository(string path)
        {
            _path = path;
            Settings = XmlStore.Load<UserSettings>(path);
        }

        public UserSettings Settings { get; private set; }

        public void SavePreferences()
        {
            XmlStore.Save(_path, Settings);
        }
    }
}
