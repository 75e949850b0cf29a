using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik.Certificates
{
    // Client-Zertifikate (2-Wege-SSL) liegen im Speicher CurrentUser\My; der Client wählt sie per Fingerabdruck.
    public class CertificateManagerTests
    {
        // Selbstsigniertes Zertifikat mit Schlüssel und Verwendungszweck (EKU), erzeugt mit openssl (Mono kennt CertificateRequest nicht; PKCS#12 mit 3DES, das Mono lesen kann).
        internal static X509Certificate2 CreateCertificate(string name, string ekuOid)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Openssl(dir, "req -x509 -newkey rsa:2048 -nodes -keyout k.pem -out c.pem -days 30 -subj \"/CN=" + name + "\" -addext extendedKeyUsage=" + ekuOid);
                Openssl(dir, "pkcs12 -export -out c.pfx -inkey k.pem -in c.pem -passout pass:pw -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
                return new X509Certificate2(File.ReadAllBytes(Path.Combine(dir, "c.pfx")), "pw", X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            }
            finally { Directory.Delete(dir, true); }
        }

        static void Openssl(string dir, string args)
        {
            var psi = new ProcessStartInfo("openssl", args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true };
            using (var p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, err);
            }
        }

        static void WithStored(X509Certificate2 cert, Action action)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            try { action(); }
            finally { store.Remove(cert); store.Close(); }
        }

        [Fact]
        public void ClientCertificate_IsFoundByThumbprint()
        {
            var cert = CreateCertificate("Obbenix Client Test", CertificateManager.ClientAuthID);
            WithStored(cert, () =>
            {
                var manager = new ClientCertificateManager(null);
                var found = manager.GetCertificate(cert.Thumbprint);
                Assert.NotNull(found);
                Assert.Equal(cert.Thumbprint, found.Thumbprint);
                Assert.Null(manager.GetCertificate(new string('0', 40)));
            });
        }

        // Der Typ (Gruppe im Zertifikat-Dialog) folgt dem Verwendungszweck des Zertifikats.
        [Theory]
        [InlineData(X509Certificate2Data.clientOID, X509CertificateEnum.ClientSSL)]
        [InlineData(X509Certificate2Data.serverOID, X509CertificateEnum.ServerSSL)]
        public void GetCertificates_TypeFollowsKeyUsage(string ekuOid, X509CertificateEnum type)
        {
            var cert = CreateCertificate("Obbenix EKU Test " + ekuOid, ekuOid);
            WithStored(cert, () =>
            {
                var all = new ClientCertificateManager(null).GetCertificates(false).Single(c => c.Thumbprint == cert.Thumbprint);
                Assert.Equal(type, all.Type);
            });
        }

        // Server-Zertifikate: der Server liefert die Liste (rawData, hasPrivateKey); "nur kompatible" behält
        // für das SSL-Zertifikat die Serverauthentifizierung, für die Client-Fingerabdrücke die Clientauthentifizierung.
        class CertificateServer : IQueryManager
        {
            public readonly X509Certificate2[] Certificates;
            public TzCommand Received;
            public CertificateServer(params X509Certificate2[] certificates) { Certificates = certificates; }
            public event QueryEventHandler QueryProcessed { add { } remove { } }
            public event QueryEventHandler SystemQueryProcessed { add { } remove { } }
            public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents = true, NullEventHandler handler = null)
            {
                Received = sendQuery.Cmd;
                var answer = new TzQuery(sendQuery.Cmd) { Result = TzCommandError.OK };
                var dt = answer.DS.Tables.Add("Certificate");
                dt.Columns.Add("rawData", typeof(byte[]));
                dt.Columns.Add("hasPrivateKey", typeof(bool));
                foreach (var c in Certificates)
                    dt.Rows.Add(c.RawData, true);
                return answer;
            }
            public TzCommandError Query(TzQuery sendQuery) => throw new NotSupportedException();
            public void QueryWithCallback(System.ComponentModel.ISynchronizeInvoke context, TzQuery sendQuery, Action<TzQuery> callback, TzQueryExecuteOptions options = null) => throw new NotSupportedException();
            public System.Threading.Tasks.Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions options = null) => throw new NotSupportedException();
            public bool Abort(TzCommand cmd, Guid cmdGuid) => false;
        }

        [Fact]
        public void ServerCertificates_OnlyCompatibleByManagerKind()
        {
            var server = CreateCertificate("Obbenix Server", X509Certificate2Data.serverOID);
            var client = CreateCertificate("Obbenix Client", X509Certificate2Data.clientOID);
            var query = new CertificateServer(server, client);

            var ssl = new ServerCertificateManager(null, query, "Obbenix").GetCertificates(true);
            Assert.Equal(TzCommand.CMD_GLOBAL_GET_CERTIFICATES, query.Received);
            Assert.Equal(new[] { server.Thumbprint }, ssl.Select(c => c.Thumbprint));

            var clients = new ServerClientAuthCertificateManager(null, query).GetCertificates(true);
            Assert.Equal(new[] { client.Thumbprint }, clients.Select(c => c.Thumbprint));

            Assert.Equal(2, new ServerCertificateManager(null, query, "Obbenix").GetCertificates(false).Count);
        }
    }
}
