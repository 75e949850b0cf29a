using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex.Configurations;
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
                    Connection c = null;
                    for (int i = 0; c == null && i < 240 && !server.HasExited; i++)
                    {
                        try { c = new Connection(instance.ServerPort); }
                        catch (SocketException) { Thread.Sleep(500); }
                    }
                    Assert.NotNull(c);
                    using (c)
                    {
                        using (TzQuery answer = c.Login("TopUser", string.Empty))
                            Assert.Equal(TzCommandError.OK, answer.Result);
                        using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                            Assert.Equal(TzCommandError.OK, answer.Result);
                        using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery("Erster AG", "EA", null)))
                            Assert.Equal(TzCommandError.OK, answer.Result);
                    }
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
