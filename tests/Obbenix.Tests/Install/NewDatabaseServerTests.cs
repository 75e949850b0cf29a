using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex.Configurations;
using Obbenix.Tests.Admin;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Install
{
    /// <summary>
    /// FenvaVik (eigener Prozess: die Zwischenspeicher des Servers sind statisch) auf einer neuen Firmendatenbank ohne Mandanten,
    /// wie nach -install: eigener SQL-Server-Stand-in, Einstellungsdatei mit der Instanz, -server -debug.
    /// </summary>
    public class NewDatabaseServerTests
    {
        // Die erste Mandantenliste (C_READ_A_CLIENT_LIST) ohne Mandanten synchronisiert den Benutzer (SetDefaultClient): ohne
        // Zuordnung zu einem Mandanten wurde sein Konto in der Datenbank gelöscht, danach antwortete jeder Befehl 1213. Der
        // TopUser behält es und legt den ersten Mandanten an.
        [Fact]
        public void TheFirstClientListOnADatabaseWithoutClientsKeepsTheUser()
        {
            OnANewDatabase((server, port) =>
            {
                using (Connection c = Connect(server, port))
                    LoginAndFirstClient(c, "Erster AG", "EA");
            });
        }

        // Ein Neustart im Prozess (TzServer.Restart, nach dem Speichern von Einstellungen über den Server-Agenten) prüft die
        // Datenbanken ohne den Init-Modus des ersten Starts: CheckDatabase löschte das Konto des TopUser in der Datenbank ohne
        // Mandanten (ohne Zuordnung), danach antwortete der neue Mandant 1213. Das Konto bleibt.
        [Fact]
        public void ARestartOnADatabaseWithoutClientsKeepsTheUser()
        {
            OnANewDatabase((server, port) =>
            {
                using (Connection c = Connect(server, port))
                {
                    using (TzQuery login = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                        Assert.Equal(TzCommandError.OK, login.Result);
                    DataSet ds;
                    using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_GET_SERVER_SETTINGS))
                        ds = AgentSettingsTests.SettingsQuery(answer.DS.Tables["Settings"]);
                    ds.Tables["Settings"].Rows[0]["ip"] = "localhost";
                    using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SET_SERVER_SETTINGS, ds))
                        Assert.Equal(TzCommandError.OK, answer.Result);
                    // der Neustart schliesst die Verbindungen
                    Assert.ThrowsAny<Exception>(new Action(() => { while (true) c.Read().Dispose(); }));
                }
                using (Connection c = Connect(server, port))
                    LoginAndFirstClient(c, "Zweiter AG", "ZA");
            });
        }

        static void LoginAndFirstClient(Connection c, string name, string code)
        {
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                Assert.Equal(TzCommandError.OK, answer.Result);
            using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery(name, code, null)))
                Assert.Equal(TzCommandError.OK, answer.Result);
        }

        static Connection Connect(Process server, ushort port)
        {
            for (int i = 0; i < 240 && !server.HasExited; i++)
            {
                try { return new Connection(port); }
                catch (SocketException) { Thread.Sleep(500); }
            }
            throw new TimeoutException("FenvaVik " + port);
        }

        static void OnANewDatabase(Action<Process, ushort> steps)
        {
            string path = TzTypesSettings.FenvaVikSettingsXML;
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            using (var sql = new SqlStandInFixture())
            {
                Process server = null;
                try
                {
                    var db = new DradeRen { Instance = "127.0.0.1," + sql.Port, Database = "Obbenix", Login = "sa", Password = "sa", SSPI = false };
                    using (var manager = new TzSQLManager())
                    {
                        Assert.Null(manager.Connect(db.Instance, false, "sa", "sa"));
                        Assert.Null(manager.CreateDradeRen(db.Database, true, true, null, null));
                        manager.Disconnect();
                    }
                    // die Einstellungen, wie -install sie schreibt, auf einem freien Port
                    File.Delete(path);
                    var settings = TzSettings.LoadSettings<TzServerSettings>(false, null, false);
                    ObbenixInstance instance = settings.CreateInstance(db);
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    instance.ServerPort = (ushort)((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    settings.Save(true);

                    string root = AppDomain.CurrentDomain.BaseDirectory;
                    while (!File.Exists(Path.Combine(root, "Obbenix.sln"))) root = Path.GetDirectoryName(root);
                    server = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(root, "build/programs/FenvaVik/bin/Debug/FenvaVik.exe")}\" -server -debug")
                        { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                    Task.Run(() => server.StandardOutput.ReadToEnd());
                    Task.Run(() => server.StandardError.ReadToEnd());
                    steps(server, instance.ServerPort);
                }
                finally
                {
                    if (server != null && !server.HasExited)
                        server.Kill();
                    File.Delete(path);
                    File.Delete(path + ".bak");
                    if (saved != null)
                        File.WriteAllText(path, saved);
                }
            }
        }
    }
}
