using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using IxtaVik;
using JalraRex;
using JalraRex.Configurations;
using JalraRex.MasterDB;
using Obbenix.Tests.Database;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Ein TzServer für alle Tests der Klasse: SQL-Server-Stand-in, Firmendatenbank aus dem Skript (014), Stammdatenbank
    /// auf dem Stand-in, Einstellungen im Speicher, Port frei gewählt.
    /// </summary>
    public sealed class TzServerFixture : IDisposable
    {
        readonly SqlStandInFixture sql = new SqlStandInFixture();

        public TzServer Server { get; private set; }

        public const string ClientName = "Muster AG";
        public const string FiscalYearName = "2026";

        public TzServerFixture()
        {
            try
            {
                Start();
            }
            catch
            {
                sql.Dispose();
                throw;
            }
        }

        void Start()
        {
            string instance = "127.0.0.1," + sql.Port;
            using (var manager = new TzSQLManager())
            {
                Assert.Null(manager.Connect(instance, false, "sa", "sa"));
                // ohne Gruppe und Benutzer: die legt der Server beim ersten Start aus seiner neuen Stammdatenbank an (TopUser)
                Assert.Null(manager.CreateDradeRen("Obbenix", true, true, null, null, false));
                manager.Disconnect();
            }
            // ein Mandant mit einem Geschäftsjahr: der Server lädt ihn beim Start in seinen Cache und weist ihn dem TopUser zu
            using (var c = sql.Open("Obbenix"))
            {
                var info = new CompanyDatabaseTests.OpenDBInfo(c, "TopUser");
                var client = new TzDBManager(info, TzTable.Client);
                client.DataRow[TzClientFilter.name].Value = ClientName;
                client.DataRow[TzClientFilter.code].Value = "MU";
                client.DataRow[TzClientFilter.GUID].Value = Guid.NewGuid();
                Assert.True(client.dbInsert() == TzCommandError.OK, info.LastError?.Message);
                var fy = new TzDBManager(info, TzTable.FiscalYear);
                fy.DataRow[TzFiscalYearFilter.clientFID].Value = client.DataRow.ID;
                fy.DataRow[TzFiscalYearFilter.name].Value = FiscalYearName;
                fy.DataRow[TzFiscalYearFilter.dateFrom].Value = new DateTime(2026, 1, 1);
                fy.DataRow[TzFiscalYearFilter.dateUntil].Value = new DateTime(2026, 12, 31);
                fy.DataRow[TzFiscalYearFilter.docdateFrom].Value = new DateTime(2026, 1, 1);
                fy.DataRow[TzFiscalYearFilter.docdateUntil].Value = new DateTime(2026, 12, 31);
                Assert.True(fy.dbInsert() == TzCommandError.OK, info.LastError?.Message);
                var defaults = new TzDBManager(info, TzTable.IsDefault);
                defaults.DataRow[TzIsDefaultFilter.clientFID].Value = client.DataRow.ID;
                Assert.True(defaults.dbInsert() == TzCommandError.OK, info.LastError?.Message);
                // der Cache des Servers verlangt zu jedem Mandanten Geschäftsjahre und MWST-Perioden, die Zuweisung seine Vorgaben (IsDefault)
                var vp = new TzDBManager(info, TzTable.VATPeriod);
                vp.DataRow[TzVATPeriodFilter.clientFID].Value = client.DataRow.ID;
                vp.DataRow[TzVATPeriodFilter.dateFrom].Value = new DateTime(2026, 1, 1);
                Assert.True(vp.dbInsert() == TzCommandError.OK, info.LastError?.Message);
            }
            MasterDBContext.ConnectionString = $"Data Source={instance};Initial Catalog=ObbenixMaster;User ID=sa;Password=sa;Pooling=false";

            TzServer.SetSettings(new InMemorySettingsProvider<TzServerSettings>());
            ObbenixInstance settings = TzServer.Settings.Current;
            // die Instanz steht in der Liste der Instanzen, wie FenvaVik -install sie schreibt: der Start speichert sie, wenn die
            // Prüfung der SQL-Instanz ihren Sicherungsordner übernimmt
            TzServer.Settings.Instances.Add(settings);
            settings.AllowRemoteConnections = false;
            settings.ServerPort = FreePort();
            settings.DBSettings.Clear();
            settings.DBSettings.AddDB(new DradeRen { Instance = instance, Database = "Obbenix", Login = "sa", Password = "sa", SSPI = false });
            Server = new TzServer();
            string initError = null;
            Server.InitErrorHandled += m => initError = m;
            Assert.True(Server.SafeStart(), initError);
        }

        internal static ushort FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return (ushort)port;
        }

        public Connection Connect() => new Connection(Server.Port);

        /// <summary>Verbindung zur Firmendatenbank des Servers</summary>
        public System.Data.SqlClient.SqlConnection OpenDatabase() => sql.Open("Obbenix");

        public void Dispose()
        {
            Server.Stop();
            sql.Dispose();
        }
    }

    /// <summary>Ein TzServer je Testlauf: seine Zwischenspeicher sind statisch, ein zweiter im selben Prozess
    /// liefe mit denen des ersten. Alle Testklassen, die einen Server brauchen, teilen ihn.</summary>
    [CollectionDefinition(Name)]
    public class TzServerCollection : ICollectionFixture<TzServerFixture>
    {
        public const string Name = "TzServer";
    }

    /// <summary>Eine Verbindung zum Server: Anfrage schicken, Antwort auf denselben Befehl lesen.</summary>
    public sealed class Connection : IDisposable
    {
        readonly TcpClient client = new TcpClient();
        readonly NetworkStream stream;

        public Connection(int port)
        {
            client.Connect(IPAddress.Loopback, port);
            stream = client.GetStream();
            stream.ReadTimeout = 60000;
        }

        public TzQuery Ask(TzCommand cmd, DataSet ds = null)
        {
            using (var send = new TzQuery(null, cmd) { DS = ds ?? new DataSet("DS") })
                Assert.True(send.Send(stream, null), send.exception?.ToString());
            while (true)
            {
                var answer = new TzQuery();
                Assert.True(answer.Read(stream, null), answer.exception?.ToString());
                // Systemanfragen des Servers (Meldungen) überspringen
                if (answer.QueryType != TzQueryType.System && answer.Cmd == cmd)
                    return answer;
                answer.Dispose();
            }
        }

        /// <summary>Nur schicken; Antwort und Systemanfragen liest Read</summary>
        public void Send(TzCommand cmd, DataSet ds)
        {
            using (var send = new TzQuery(null, cmd) { DS = ds })
                Assert.True(send.Send(stream, null), send.exception?.ToString());
        }

        /// <summary>Das Nächste, was der Server schickt (auch Systemanfragen wie Meldungen)</summary>
        public TzQuery Read()
        {
            var answer = new TzQuery();
            Assert.True(answer.Read(stream, null), answer.exception?.ToString());
            return answer;
        }

        /// <summary>Anmeldung wie 024 TzBaseClientManager: Zeile TzGlobalLogin</summary>
        public TzQuery Login(string login, string password, bool isSysLogin = false)
        {
            var row = new TzDataRow(TzTable.GlobalLogin);
            row[TzGlobalLoginFilter.login].Value = login;
            row[TzGlobalLoginFilter.password].Value = password;
            row[TzGlobalLoginFilter.isSysLogin].Value = isSysLogin;
            row[TzGlobalLoginFilter.version].Value = TzTypesSettings.LoginVersion.ToString();
            var ds = new DataSet("DS");
            ds.Tables.Add(row.ExportToDataTable());
            return Ask(TzCommand.CMD_GLOBAL_LOGIN, ds);
        }

        public void Dispose() => client.Close();
    }

    /// <summary>Anfragen an einen im Test gestarteten TzServer über TCP.</summary>
    [Collection(TzServerCollection.Name)]
    public class TzServerTests
    {
        readonly TzServerFixture fixture;

        public TzServerTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void UnknownCommandIsAnsweredWithItsError()
        {
            // CMD_SLEEP (Testbefehl) bedient kein Handler
            using (Connection c = fixture.Connect())
            using (TzQuery answer = c.Ask(TzCommand.CMD_SLEEP))
            {
                Assert.Equal(TzCommand.CMD_SLEEP, answer.Cmd);
                Assert.Equal(TzCommandError.UNKNOWN_COMMAND, answer.Result);
            }
        }

        [Fact]
        public void CommandBeforeLoginIsRefused()
        {
            using (Connection c = fixture.Connect())
            using (TzQuery answer = c.Ask(TzCommand.CMD_USER_GET_CERTIFICATE))
                Assert.Equal(TzCommandError.USER_NOT_LOGINED, answer.Result);
        }

        [Fact]
        public void DefaultUserLogsInWithEmptyPasswordAndOut()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    DataTable info = answer.DS.Tables["Info"];
                    Assert.Equal("TopUser", info.Rows[0]["login"]);
                    Assert.False((bool)info.Rows[0]["isSysLogin"]);
                    Assert.NotNull(answer.DS.Tables["Current"]);
                }
                Assert.True(fixture.Server.CheckIsLogined("TopUser"));

                // angemeldet erreicht ein Befehl seinen Handler
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SERVER_STATE_GET))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    Assert.True((bool)answer.DS.Tables["ServerState"].Rows[0]["state"]);
                }

                // eine zweite Anmeldung auf derselben Verbindung wird abgelehnt
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.UserAlreadyLogined, answer.Result);

                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_LOGOUT))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Assert.False(fixture.Server.CheckIsLogined("TopUser"));
                using (TzQuery answer = c.Ask(TzCommand.CMD_SYSTEM_SERVER_STATE_GET))
                    Assert.Equal(TzCommandError.USER_NOT_LOGINED, answer.Result);
            }
        }

        [Fact]
        public void ClientListAndFiscalYearsOfAClientComeBackAfterLogin()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // Mandantenliste wie 024 TzClientManager.LoadClients (Tabelle Client)
                Guid clientGuid;
                int clientID;
                using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    // andere Tests der Sammlung legen weitere Mandanten an
                    DataRow client = Assert.Single(answer.DS.Tables["Client"].Rows.Cast<DataRow>(),
                        r => ((string)r["name"]).Trim() == TzServerFixture.ClientName);
                    clientGuid = (Guid)client["GUID"];
                    clientID = (int)client["clientID"];
                }

                // Mandant wählen wie 024 SetGlobalClientQuery: die Antwort trägt seine Geschäftsjahre (Tabelle FiscalYear)
                var ds = new DataSet("DS");
                DataTable current = ds.Tables.Add("Current");
                current.Columns.Add("currClientGUID", typeof(Guid));
                current.Rows.Add(clientGuid);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, ds))
                {
                    Assert.Equal(TzCommandError.OK, answer.Result);
                    // die Geschäftsjahre aller Mandanten des Benutzers; andere Tests legen weitere an
                    DataRow fy = Assert.Single(answer.DS.Tables["FiscalYear"].Rows.Cast<DataRow>(), r => (int)r["clientFID"] == clientID);
                    Assert.Equal(TzServerFixture.FiscalYearName, ((string)fy["name"]).Trim());
                    Assert.Equal(new DateTime(2026, 12, 31), ((DateTime)fy["dateUntil"]).Date);
                    Assert.Equal(answer.DS.Tables["Current"].Rows[0]["currFiscalYearFID"], fy["fiscalYearID"]);
                }
            }
        }

        /// <summary>Selbstsigniertes Serverzertifikat mit Schlüssel, mit openssl erzeugt (PKCS#12 mit 3DES, das Mono lesen kann)</summary>
        static X509Certificate2 CreateServerCertificate()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Openssl(dir, "req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -days 30 -subj \"/CN=localhost\"");
                Openssl(dir, "pkcs12 -export -out c.pfx -inkey k.pem -in c.pem -passout pass:pw -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "c.pfx")), "pw", X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            }
            finally { Directory.Delete(dir, true); }
        }

        static void Openssl(string dir, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true }))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, err);
            }
        }

        [Fact]
        public void InitSSLRefusesACertificateTheStoreDoesNotServeWithItsKey()
        {
            // Der Server sucht das Zertifikat seiner Instanz (CertThumbprint) in den Speichern My (ObbenixSslStream.CheckCertificate).
            // X509Store.Add legt unter Mono nur das Zertifikat ab, nicht seinen Schlüssel (der gehört in den Schlüsselspeicher,
            // siehe LoginOverTlsWithTheInstanceCertificate): abgelehnt; die Verbindung bleibt unverschlüsselt und nimmt weiter Befehle an.
            X509Certificate2 cert = CreateServerCertificate();
            Assert.True(cert.HasPrivateKey);
            ObbenixInstance settings = TzServer.Settings.Current;
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                settings.CertThumbprint = cert.Thumbprint;
                using (Connection c = fixture.Connect())
                {
                    // noch nicht im Speicher
                    using (TzQuery answer = c.Ask(TzCommand.InitSSL))
                        Assert.Equal(TzCommandError.SSL_SERVER_CERT_NOT_FOUND, answer.Result);

                    store.Add(cert);
                    using (TzQuery answer = c.Ask(TzCommand.InitSSL))
                    {
                        Assert.Equal(TzCommandError.SSL_SERVER_CERT_NO_PRIVATE_KEY, answer.Result);
                        Assert.Null(answer.DS.Tables["Certificate"]);
                    }

                    using (TzQuery answer = c.Ask(TzCommand.CMD_SLEEP))
                        Assert.Equal(TzCommandError.UNKNOWN_COMMAND, answer.Result);
                }
            }
            finally
            {
                settings.CertThumbprint = string.Empty;
                store.Remove(cert);
                store.Close();
            }
        }

        /// <summary>
        /// Schlüsselcontainer, in dem Monos X509Store den privaten Schlüssel eines Zertifikats sucht (so legt ihn auch
        /// "certmgr -importKey" ab): benannt nach dem Hash der signierten Zertifikatsdaten (tbsCertificate) mit dem Hash der
        /// Signatur, hier SHA-256 (openssl req signiert mit sha256WithRSAEncryption), als Hex-Text in Grossbuchstaben.
        /// </summary>
        static CspParameters MonoKeyContainer(X509Certificate2 cert)
        {
            byte[] der = cert.RawData;
            int tbsStart = DerHeaderLength(der, 0);
            int tbsLength = DerHeaderLength(der, tbsStart) + DerContentLength(der, tbsStart);
            using (SHA256 sha = SHA256.Create())
                return new CspParameters { KeyContainerName = BitConverter.ToString(sha.ComputeHash(der, tbsStart, tbsLength)).Replace("-", "") };
        }

        /// <summary>Ob ein frisch geöffneter Speicher My das Zertifikat mit privatem Schlüssel liefert, wie ihn der Server liest.</summary>
        static bool StoreServesPrivateKey(X509Certificate2 cert)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false);
                return found.Count == 1 && found[0].HasPrivateKey;
            }
            finally { store.Close(); }
        }

        static int DerHeaderLength(byte[] der, int at) => der[at + 1] < 0x80 ? 2 : 2 + (der[at + 1] & 0x7f);

        static int DerContentLength(byte[] der, int at)
        {
            if (der[at + 1] < 0x80)
                return der[at + 1];
            int length = 0;
            for (int i = 0; i < (der[at + 1] & 0x7f); i++)
                length = (length << 8) | der[at + 2 + i];
            return length;
        }

        /// <summary>
        /// Vertraut dem Zertifikat mit "cert-sync --user": der TLS-Teil von Mono (BTLS) prüft Ketten gegen den Ordner
        /// ~/.config/.mono/new-certs/Trust (cert-sync legt es auch in den Speicher Root). Gibt die dort neu angelegten
        /// Dateien zurück (zum Aufräumen).
        /// </summary>
        static string[] TrustCertificate(X509Certificate2 cert)
        {
            string trust = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust");
            Directory.CreateDirectory(trust);
            string[] before = Directory.GetFiles(trust);
            string pem = Path.GetTempFileName();
            try
            {
                File.WriteAllText(pem, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(cert.RawData, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
                using (var p = Process.Start(new ProcessStartInfo("cert-sync", "--user " + pem) { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    Assert.True(p.ExitCode == 0, output);
                }
            }
            finally { File.Delete(pem); }
            return Directory.GetFiles(trust).Except(before).ToArray();
        }

        [Fact]
        public void LoginOverTlsWithTheInstanceCertificate()
        {
            // Serverzertifikat der Instanz mit Schlüssel im Speicher My des Benutzers, der Client vertraut ihm; der Client von 024
            // (UseSSL) schickt InitSSL, beide Seiten handeln TLS aus, Anmeldung und Abmeldung laufen dann über den SslStream.
            ObbenixInstance settings = TzServer.Settings.Current;
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2 cert;
            RSACryptoServiceProvider key;
            for (int attempt = 1; ; attempt++)
            {
                cert = CreateServerCertificate();
                key = new RSACryptoServiceProvider(MonoKeyContainer(cert));
                key.ImportParameters(((RSA)cert.PrivateKey).ExportParameters(true));
                key.PersistKeyInCsp = true; // erst nach dem Import: das Setzen speichert den Schlüssel, den der Container gerade hat
                store.Add(cert);
                if (StoreServesPrivateKey(cert) || attempt == 5)
                    break;
                // Monos X509Store gibt den Schlüssel an BTLS weiter, das manche Schlüssel nicht annimmt (etwa 1 von 20,
                // bei jedem Lesen desselben Zertifikats): dann sieht auch der Server keinen, ein anderes Zertifikat nehmen
                store.Remove(cert);
                key.PersistKeyInCsp = false;
                key.Clear();
            }
            string[] trusted = new string[0];
            // die Anmeldung speichert die Client-Einstellungen (UseSSL) in TelneZa.xml: danach wiederherstellen,
            // sonst wollen die späteren Anmeldungen anderer Tests TLS
            string clientSettings = TzTypesSettings.TelneZaSettingsXML;
            string savedClientSettings = File.Exists(clientSettings) ? File.ReadAllText(clientSettings) : null;
            try
            {
                trusted = TrustCertificate(cert);
                settings.CertThumbprint = cert.Thumbprint;
                using (var manager = new TzClientManager(true, false))
                {
                    // nach der Anmeldung speichert der Client seine Einstellungen (TelneZa.xml des Benutzers): UseSSL bliebe
                    // für jeden späteren Client stehen
                    manager.Settings.IsReadOnly = true;
                    manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
                    manager.UseSSL = true;
                    manager.LoginName = "TopUser";
                    manager.Password = string.Empty;

                    string message;
                    Assert.True(manager.Connect(out message), message);
                    Assert.True(manager.IsSSL);
                    Assert.Equal(cert.Thumbprint, manager.ServerCertThumbprint);
                    Assert.True(manager.Login(out message), message);
                    Assert.True(fixture.Server.CheckIsLogined("TopUser"));
                    Assert.Equal(TzCommandError.NONE, manager.Logout());
                    Assert.False(fixture.Server.CheckIsLogined("TopUser"));
                }
            }
            finally
            {
                settings.CertThumbprint = string.Empty;
                if (savedClientSettings != null)
                    File.WriteAllText(clientSettings, savedClientSettings);
                else
                    File.Delete(clientSettings);
                store.Remove(cert);
                store.Close();
                key.PersistKeyInCsp = false;
                key.Clear();
                foreach (string file in trusted)
                    File.Delete(file);
                var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                root.Open(OpenFlags.ReadWrite);
                root.Remove(cert);
                root.Close();
            }
        }

        [Fact]
        public void SystemLoginGetsTheServerSettingsAndState()
        {
            using (Connection c = fixture.Connect())
            using (TzQuery answer = c.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
            {
                Assert.Equal(TzCommandError.OK, answer.Result);
                Assert.True((bool)answer.DS.Tables["Info"].Rows[0]["isSysLogin"]);
                DataTable settings = answer.DS.Tables["Settings"];
                Assert.Equal((int)fixture.Server.Port, (int)settings.Rows[0]["port"]);
                Assert.Contains("Obbenix", (string)settings.Rows[0]["dbSettings"]);
                Assert.True((bool)answer.DS.Tables["ServerState"].Rows[0]["state"]);
            }
        }

        [Fact]
        public void OrdinaryUserGetsNoSqlCredentialsWithTheLogin()
        {
            TzBooksTests.GroupAndUser(fixture, new SaR().SetAdminRights());
            using (Connection c = fixture.Connect())
            using (TzQuery answer = c.Login("erfasser", "geheim"))
            {
                Assert.Equal(TzCommandError.OK, answer.Result);
                DataTable info = answer.DS.Tables["Info"];
                Assert.False(info.Columns.Contains("saUser") && !info.Rows[0].IsNull("saUser"));
                Assert.False(info.Columns.Contains("saPassword") && !info.Rows[0].IsNull("saPassword"));
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", "falsch"))
                    Assert.Equal(TzCommandError.InvalidLoginOrPassword, answer.Result);
                // weiter nicht angemeldet
                using (TzQuery answer = c.Ask(TzCommand.CMD_USER_GET_CERTIFICATE))
                    Assert.Equal(TzCommandError.USER_NOT_LOGINED, answer.Result);
            }
            // die falsche Anmeldung sperrt TopUser einige Sekunden (UserAccount.GetWaitLoginTime); erst eine richtige
            // Anmeldung setzt den Zähler zurück: warten, bis sie geht, damit die folgenden Tests des Servers nicht in die Sperre laufen
            DateTime until = DateTime.Now.AddSeconds(20);
            while (true)
            {
                using (Connection c = fixture.Connect())
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                {
                    if (answer.Result == TzCommandError.OK || DateTime.Now > until)
                    {
                        Assert.Equal(TzCommandError.OK, answer.Result);
                        c.Ask(TzCommand.CMD_GLOBAL_LOGOUT).Dispose();
                        break;
                    }
                }
                System.Threading.Thread.Sleep(500);
            }
        }
    }
}
