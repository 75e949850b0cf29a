using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using IxtaVik;

namespace AlmeDex.Classes
{
    /// <summary>
    /// Anzeige der BizBus-Einstellungen einer Instanz (BizBusSettingsControl); liest und schreibt Settings.
    /// </summary>
    public class BizBusSettingsViewModel : INotifyPropertyChanged
    {
        private BizBusSettings settings = new BizBusSettings();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Die TLS-Versionen zur Auswahl.</summary>
        public List<SslProtocols> SslProtocols { get; } = new List<SslProtocols>
        {
            System.Security.Authentication.SslProtocols.None,
            System.Security.Authentication.SslProtocols.Tls,
            System.Security.Authentication.SslProtocols.Tls11,
            System.Security.Authentication.SslProtocols.Tls12
        };

        public BizBusSettings Settings
        {
            get { return settings; }
            set
            {
                settings = value ?? new BizBusSettings();
                OnPropertyChanged(string.Empty);
            }
        }

        public string PlatformId { get => settings.platformId; set { settings.platformId = value; OnPropertyChanged(); } }
        public string RabbitMqVhost { get => settings.rabbitMqVhost; set { settings.rabbitMqVhost = value; OnPropertyChanged(); } }
        public string RabbitMqHost { get => settings.rabbitMqHost; set { settings.rabbitMqHost = value; OnPropertyChanged(); } }
        public string RabbitMqUserName { get => settings.rabbitMqUserName; set { settings.rabbitMqUserName = value; OnPropertyChanged(); } }
        public string RabbitMqPassword { get => settings.rabbitMqPassword; set { settings.rabbitMqPassword = value; OnPropertyChanged(); } }
        public int RabbitMqPort { get => settings.rabbitMqPort; set { settings.rabbitMqPort = value; OnPropertyChanged(); } }
        public int RabbitMqPrefetchCount { get => settings.rabbitMqPrefetchCount; set { settings.rabbitMqPrefetchCount = value; OnPropertyChanged(); } }
        public int RabbitMqTimeout { get => settings.rabbitMqTimeout; set { settings.rabbitMqTimeout = value; OnPropertyChanged(); } }
        public int RabbitMqHeartBeat { get => settings.rabbitMqHeartBeat; set { settings.rabbitMqHeartBeat = value; OnPropertyChanged(); } }
        public bool RabbitMqPublisherConfirms { get => settings.rabbitMqPublisherConfirms; set { settings.rabbitMqPublisherConfirms = value; OnPropertyChanged(); } }
        public bool UseTls { get => settings.useTls; set { settings.useTls = value; OnPropertyChanged(); } }
        public string ServerName { get => settings.serverName; set { settings.serverName = value; OnPropertyChanged(); } }
        public SslProtocols SslVersion { get => settings.sslVersion; set { settings.sslVersion = value; OnPropertyChanged(); } }

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Angaben der BizBus-Registrierung mit den Eigenschaftsnamen, an die TzFormBizBusSettings bindet.
    /// </summary>
    public class BizBusRegisterSettings : IxtaVik.Interfaces.BizBusRegisterSettings
    {
        public string Url { get => url; set => url = value; }
        public string PlatformId { get => platformId; set => platformId = value; }
        public string IntegrationKey { get => integrationKey; set => integrationKey = value; }
        public string ActivatingUser { get => activatingUser; set => activatingUser = value; }
        public string Bearer { get => bearer; set => bearer = value; }
    }

    /// <summary>
    /// Modell des Registrierungsdialogs (TzFormBizBusSettings).
    /// </summary>
    public class BizBusRegisterSettingsViewModel
    {
        public IBizBusRegisterSettings Settings { get; } = new BizBusRegisterSettings();

        public string url { get => Settings.url; set => Settings.url = value; }
        public string activatingUser { get => Settings.activatingUser; set => Settings.activatingUser = value; }
    }
}
