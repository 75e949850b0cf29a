using System;
using System.Data;
using System.Reflection;
using AlmeDex;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Speichern der Einstellungen der Instanz über den Server-Agenten (013 TzServerAgent.SaveServerSettings,
    /// CMD_SYSTEM_SET_SERVER_SETTINGS) gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentSettingsTests
    {
        readonly TzServerFixture fixture;

        public AgentSettingsTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
            // die Instanz steht in der Liste der Instanzen, wie FenvaVik -install sie schreibt (der Server des Tests hat nur die Vorgabe)
            if (TzServer.Settings.GetInstanceByName(TzServer.Settings.Current.Name) == null)
                TzServer.Settings.Instances.Add(TzServer.Settings.Current);
        }

        TzServerAgent Connect(string passKey = null)
        {
            var agent = new TzServerAgent();
            agent.Settings.IsReadOnly = true;
            agent.Settings.PassKey = passKey;
            agent.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
            agent.UseSSL = false;
            string message;
            Assert.True(agent.Connect(out message), message);
            Assert.True(agent.Login(out message), message);
            return agent;
        }

        static object AgentSettings(TzServerAgent agent)
        {
            return typeof(TzServerAgent).GetField("settings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agent);
        }

        static void Set(object settings, string field, object value)
        {
            settings.GetType().GetField(field).SetValue(settings, value);
        }

        // Eine geänderte Einstellung kommt in die gespeicherten Einstellungen der Instanz, die Datenbanken bleiben bedient, der
        // Agent bekommt den Passkey seiner Systemanmeldung (GeneratePassKey) zurück und meldet sich damit wieder an.
        [Fact]
        public void AgentSavesASettingAndGetsAPassKeyThatLogsIn()
        {
            ObbenixInstance instance = TzServer.Settings.Current;
            string before = instance.ExternalRestUrl;
            string url = "https://obbenix.example/" + Guid.NewGuid().ToString("N");
            string passKey;
            try
            {
                using (TzServerAgent agent = Connect())
                {
                    Assert.True(agent.GetServerSettings(null, false));
                    object settings = AgentSettings(agent);
                    Set(settings, "externalRestUrl", url);
                    Assert.True(agent.SaveServerSettings(null));

                    Assert.Equal(url, TzServer.Settings.Current.ExternalRestUrl);
                    Assert.Equal(url, ServiceLocator.SettingsProvider.Settings.GetInstanceByName(instance.Name).ExternalRestUrl);
                    Assert.Single(TzServer.Settings.Current.GetDatabases(true));
                    string installCode = (string)settings.GetType().GetField("installationCode").GetValue(settings);
                    passKey = agent.Settings.PassKey;
                    Assert.Equal(TzServer.Settings.Current.GeneratePassKey(installCode.ToUpper()), passKey);
                }
                using (TzServerAgent agent = Connect(passKey))
                    Assert.True(agent.IsLogined);
                Assert.True(fixture.Server.IsRunning);
            }
            finally
            {
                instance.ExternalRestUrl = before;
            }
        }

        // Der Agent bekommt den Zustand einer Datenbank, die beim Speichern seiner Einstellungen geprüft wird, vom Server
        // gemeldet (CMD_SYSTEM_DB_INFO, wie die Seite der Datenbanken ihn liest): eine, die es nicht gibt, mit dem Fehler und
        // der Meldung der Prüfung.
        [Fact]
        public void TheAgentIsToldTheStateOfADatabaseCheckedOnSaving()
        {
            DradeRen missing = null;
            try
            {
                using (TzServerAgent agent = Connect())
                {
                    Assert.True(agent.GetServerSettings(null, false));
                    object settings = AgentSettings(agent);
                    var dbSettings = (TzDBSettings)settings.GetType().GetField("dbSettings").GetValue(settings);
                    DradeRen served = dbSettings.Databases[0];
                    missing = new DradeRen(served) { Database = "Fehlt" + Guid.NewGuid().ToString("N").Substring(0, 8) };
                    dbSettings.AddDB(missing, true);
                    Assert.True(agent.SaveServerSettings(null));

                    SystemDBInfoQueryData info = null;
                    for (int i = 0; i < 100 && (info = agent.FindDBInfo(missing.ID)) == null; i++)
                        System.Threading.Thread.Sleep(100);
                    Assert.NotNull(info);
                    Assert.NotEqual(TzCommandError.OK, info.err);
                    Assert.False(string.IsNullOrEmpty(info.errMessage));
                }
            }
            finally
            {
                DradeRen db = missing == null ? null : TzServer.Settings.Current.DBSettings.GetDB(missing.ID);
                if (db != null)
                    TzServer.Settings.Current.DBSettings.RemoveDB(db);
            }
        }

        // Die Datenbanken, die der Server beim Start geprüft hat, meldet er dem Agenten nach dessen Anmeldung (CMD_SYSTEM_DB_INFO):
        // die bediente Datenbank mit OK, ihrer Grösse und ihren Mandanten.
        [Fact]
        public void TheAgentIsToldTheStateOfTheServedDatabaseAfterItsLogin()
        {
            using (TzServerAgent agent = Connect())
            {
                DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
                SystemDBInfoQueryData info = null;
                for (int i = 0; i < 100 && (info = agent.FindDBInfo(served.ID)) == null; i++)
                    System.Threading.Thread.Sleep(100);
                Assert.NotNull(info);
                Assert.Equal(TzCommandError.OK, info.err);
                Assert.False(info.isInactive);
                Assert.False(string.IsNullOrEmpty(info.dbSize));
                Assert.True(info.countClients > 0);
            }
        }

        /// <summary>Die Einstellungen aus CMD_SYSTEM_GET_SERVER_SETTINGS als Tabelle, wie der Agent sie schickt (Ports als UInt16, dazu installCode)</summary>
        internal static DataSet SettingsQuery(DataTable current)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add("Settings");
            foreach (DataColumn col in current.Columns)
                t.Columns.Add(col.ColumnName, col.ColumnName == "port" || col.ColumnName == "restApiPort" ? typeof(ushort) : col.DataType);
            t.Columns.Add("installCode", typeof(string));
            DataRow row = t.NewRow();
            foreach (DataColumn col in current.Columns)
                row[col.ColumnName] = col.ColumnName == "port" || col.ColumnName == "restApiPort" ? (object)Convert.ToUInt16(current.Rows[0][col]) : current.Rows[0][col];
            row["installCode"] = "TEST";
            t.Rows.Add(row);
            return ds;
        }

        // Eine neue Datenbank wird beim Speichern geprüft (ActivateDB, die Prüfung beim Start des Servers): eine, die es auf dem
        // SQL Server nicht gibt, steht danach mit dem Fehler der Prüfung in der Liste (das Speichern lässt Fehler zu, wie
        // bllSetServerSettings es verlangt), die bediente Datenbank bleibt bedient.
        [Fact]
        public void ANewDatabaseIsCheckedAndKeepsTheErrorOfTheCheck()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);
                DataSet ds;
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_GET_SERVER_SETTINGS))
                    ds = SettingsQuery(answer.DS.Tables["Settings"]);
                DataRow row = ds.Tables["Settings"].Rows[0];

                var dbSettings = new TzDBSettings();
                dbSettings.FromXML((string)row["dbSettings"]);
                DradeRen served = dbSettings.Databases[0];
                var missing = new DradeRen(served) { Database = "Fehlt" + Guid.NewGuid().ToString("N").Substring(0, 8) };
                dbSettings.AddDB(missing, true);
                row["dbSettings"] = dbSettings.ToXML();

                try
                {
                    using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SET_SERVER_SETTINGS, ds))
                        Assert.Equal(TzCommandError.OK, answer.Result);

                    DradeRen db = TzServer.Settings.Current.DBSettings.GetDB(missing.ID);
                    Assert.NotNull(db);
                    Assert.NotEqual(TzCommandError.OK, db.Error);
                    Assert.False(string.IsNullOrEmpty(db.Message));
                    Assert.Contains(TzServer.Settings.Current.GetDatabases(true), d => d.ID == served.ID && d.Error == TzCommandError.OK);
                }
                finally
                {
                    DradeRen db = TzServer.Settings.Current.DBSettings.GetDB(missing.ID);
                    if (db != null)
                        TzServer.Settings.Current.DBSettings.RemoveDB(db);
                }
            }
        }
    }
}
