using System.Collections.Generic;

namespace IxtaVik
{
    /// <summary>
    /// Einstellungen des Anwendungsservers, wie TzServer und die Einstellungsquellen (ServiceLocator.SettingsProvider)
    /// sie lesen: die Instanzen und die Grenzwerte für Netz und SQL
    /// </summary>
    public interface IServerSettings
    {
        ObbenixInstance Current { get; }
        List<ObbenixInstance> Instances { get; }
        string MasterPassword { get; set; }
        int MaxUsers { get; }
        int MaxRecentClients { get; }
        int MaxVisibleCommands { get; }
        int MinVisibleCommands { get; }
        int ReceiveDataInitTimeout { get; }
        int ReverseSelectionCount { get; }
        int StartingPeriod { get; }
        int StartingInterval { get; }
        int SqlConnectTimeout { get; }
        int SqlLockTimeout { get; }
        int SqlStatementTimeout { get; }
        int SqlMaxPoolSize { get; }
        int SqlConnectRetryCount { get; }
        int SqlConnectRetryInterval { get; }
        bool SqlPooling { get; }
        int SqlFreeSpaceFactor { get; }
    }

    /// <summary>
    /// Die FenvaVik-Einstellungen (XML) als Servereinstellungen
    /// </summary>
    public partial class TzServerSettings : IServerSettings
    {
        ObbenixInstance IServerSettings.Current => Current;
        List<ObbenixInstance> IServerSettings.Instances => Instances;
        string IServerSettings.MasterPassword { get => _password; set => _password = value; }
        int IServerSettings.MaxUsers => MaxUsers;
        int IServerSettings.MaxRecentClients => MaxRecentClients;
        int IServerSettings.MaxVisibleCommands => MaxVisibleCommands;
        int IServerSettings.MinVisibleCommands => MinVisibleCommands;
        int IServerSettings.ReceiveDataInitTimeout => NetInitTimeout;
        int IServerSettings.ReverseSelectionCount => ReverseSelectionCount;
        int IServerSettings.StartingPeriod => StartingPeriod;
        int IServerSettings.StartingInterval => StartingInterval;
        int IServerSettings.SqlConnectTimeout => SqlConnectTimeout;
        int IServerSettings.SqlLockTimeout => SqlLockTimeout;
        int IServerSettings.SqlStatementTimeout => SqlStatementTimeout;
        int IServerSettings.SqlMaxPoolSize => SqlMaxPoolSize;
        int IServerSettings.SqlConnectRetryCount => SqlConnectRetryCount;
        int IServerSettings.SqlConnectRetryInterval => SqlConnectRetryInterval;
        bool IServerSettings.SqlPooling => SqlPooling;
        int IServerSettings.SqlFreeSpaceFactor => SqlFreeSpaceFactor;
    }
}
