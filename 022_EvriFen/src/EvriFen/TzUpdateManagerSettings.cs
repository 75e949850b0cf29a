using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using IxtaVik;

namespace EvriFen
{
    /// <summary>Art des Dateizugriffs; das Attribut erzeugt den Anbieter</summary>
    public enum TzFileProviderType
    {
        [TzFileProvider(typeof(TzLocalUpdateFileProvider))]
        Local,
        [TzFileProvider(typeof(TzFtpUpdateFileProvider))]
        Ftp,
    }

    /// <summary>
    /// Erzeugt den Anbieter eines TzFileProviderType: mit (login, pass, server, directory), wenn er so
    /// einen Konstruktor hat (FTP), sonst ohne Argumente mit CurrentDirectory = Directory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TzFileProviderAttribute : Attribute
    {
        private readonly Type m_providerType;

        public TzFileProviderAttribute(Type providerType)
        {
            m_providerType = providerType;
        }

        public ITzUpdateFileProvider GetFileProvider(TzFileProviderSettings settings)
        {
            Type s = typeof(string);
            ConstructorInfo ctor = m_providerType.GetConstructor(new Type[] { s, s, s, s });
            if (ctor != null)
                return (ITzUpdateFileProvider)ctor.Invoke(new object[] { settings.Login ?? string.Empty, settings.Pass ?? string.Empty, settings.Url, settings.Directory });

            ITzUpdateFileProvider provider = (ITzUpdateFileProvider)Activator.CreateInstance(m_providerType);
            provider.CurrentDirectory = settings.Directory;
            return provider;
        }
    }

    /// <summary>Einstellungen eines Anbieters: Art, Server, Anmeldung, Verzeichnis</summary>
    public class TzFileProviderSettings
    {
        public TzFileProviderType ProviderType { get; set; }
        public string Url { get; set; }
        public string Login { get; set; }
        public string Pass { get; set; }
        public string PassKey { get; set; }
        public string Directory { get; set; }
        public string SetupDirectory { get; set; }
    }

    /// <summary>
    /// Anbieter der Aktionen: Quelle (Update-Server), Server (Update-Ordner des Obbenix-Servers),
    /// Zwischenablage (Temp) und Ziel (Programmordner). Gelesen aus HKCU\...\Obbenix Update Manager
    /// (Werte [Name]Provider, [Name]Server, [Name]Directory, SourceSetupDirectory); ohne Eintrag: FTP auf 127.0.0.1.
    /// </summary>
    internal static class TzUpdateManagerSettings
    {
        public const string REG_UPDATE_MANAGER = @"Software\Obbenix Software\Obbenix\Obbenix Update Manager";

        public static TzFileProviderSettings sourceProviderSettings = Read("Source", TzFileProviderType.Ftp, "Updates");
        public static TzFileProviderSettings serverProviderSettings = Read("Server", TzFileProviderType.Local, Path.Combine(TzTypesSettings.AppPath, "Updates"));
        public static TzFileProviderSettings immediateProviderSettings = Read("Temp", TzFileProviderType.Local, Path.Combine(Path.GetTempPath(), "Obbenix Update"));
        public static TzFileProviderSettings targetProviderSettings = Read("Target", TzFileProviderType.Local, TzTypesSettings.AppPath);

        private static TzFileProviderSettings Read(string name, TzFileProviderType providerType, string directory)
        {
            TzFileProviderSettings settings = new TzFileProviderSettings();
            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(REG_UPDATE_MANAGER, false);
            try
            {
                settings.ProviderType = (TzFileProviderType)Enum.Parse(typeof(TzFileProviderType), GetValue(key, name + "Provider", providerType.ToString()), true);
                settings.Url = GetValue(key, name + "Server", "127.0.0.1");
                settings.Directory = GetValue(key, name + "Directory", directory);
                settings.SetupDirectory = GetValue(key, name + "SetupDirectory", "Setup");
            }
            finally
            {
                if (key != null)
                    key.Close();
            }
            return settings;
        }

        private static string GetValue(RegistryKey key, string name, string defaultValue)
        {
            return key == null ? defaultValue : Convert.ToString(key.GetValue(name, defaultValue));
        }
    }
}
