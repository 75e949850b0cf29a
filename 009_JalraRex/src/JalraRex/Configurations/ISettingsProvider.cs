/*
 * Declares settings access with separate save and load calls, plus a generic form whose Settings
 * property is typed as T.
 */
using IxtaVik;

namespace JalraRex.Configurations
{
    public interface ISettingsProvider
    {
        IServerSettings Settings { get; }
        void SaveSettings();
        void LoadSettings();

    }
    public interface ISettingsProvider<T> : ISettingsProvider where T : IServerSettings
    {
        new T Settings { get; }

    }
}
