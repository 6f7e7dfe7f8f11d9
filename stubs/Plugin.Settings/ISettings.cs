// Stand-in for the Xam.Plugins.Settings package (not served here): the settings contract the app
// reads and writes through CrossSettings.Current.
namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        int GetValueOrDefault(string key, int defaultValue);

        bool AddOrUpdateValue(string key, int value);
    }
}
