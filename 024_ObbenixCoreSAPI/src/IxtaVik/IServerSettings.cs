using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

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
        /// <summary>
        /// Hauptpasswort der Einstellungsverschlüsselung; gespeichert als MasterRSAP, mit dem Schlüssel des Computers geschützt
        /// </summary>
        [XmlIgnore]
        public string MasterPassword
        {
            get
            {
                if (_password == null && MasterRSAP != null)
                    _password = Encoding.UTF8.GetString(ProtectedData.Unprotect(MasterRSAP, Salt, DataProtectionScope.LocalMachine));
                return _password;
            }
            set
            {
                _password = value;
                MasterRSAP = value == null ? null : ProtectedData.Protect(Encoding.UTF8.GetBytes(value), Salt, DataProtectionScope.LocalMachine);
            }
        }

        ObbenixInstance IServerSettings.Current => Current;
        List<ObbenixInstance> IServerSettings.Instances => Instances;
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
