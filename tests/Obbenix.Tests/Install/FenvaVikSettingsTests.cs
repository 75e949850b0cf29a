using System.IO;
using IxtaVik;
using JalraRex.Configurations;
using Xunit;

namespace Obbenix.Tests.Install
{
    /// <summary>
    /// FenvaVik -install schreibt die Instanz mit ihrer Datenbank (TzServerSettings.CreateInstance); der Server liest
    /// sie über 009s XmlSettingsProvider. Beide müssen dieselbe Datei meinen.
    /// </summary>
    public class FenvaVikSettingsTests
    {
        [Fact]
        public void ServerReadsTheInstanceThatInstallWrote()
        {
            string path = TzTypesSettings.FenvaVikSettingsXML;
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            string saPassword = TzTypesSettings.saPassword;
            try
            {
                if (saved != null)
                    File.Delete(path);

                // wie Program.SubMain bei -install: Einstellungen ohne Datei, dann die Instanz mit der neuen Datenbank
                var install = TzSettings.LoadSettings<TzServerSettings>(false, null, false);
                Assert.Empty(install.Instances);
                install.CreateInstance(new DradeRen());

                var provider = new XmlSettingsProvider();
                provider.LoadSettings();

                ObbenixInstance current = provider.Settings.Current;
                Assert.Single(provider.Settings.Instances);
                Assert.True(current.AutoStart);
                DradeRen db = Assert.Single(current.DBSettings.Databases);
                Assert.Equal(TzTypesSettings.SqlInstance, db.Instance);
                Assert.Equal(TzTypesSettings.DBName, db.Database);
            }
            finally
            {
                TzTypesSettings.saPassword = saPassword;
                File.Delete(path);
                File.Delete(path + ".bak");
                if (saved != null)
                    File.WriteAllText(path, saved);
            }
        }
    }
}
