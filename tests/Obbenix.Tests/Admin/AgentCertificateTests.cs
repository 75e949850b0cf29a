using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using AlmeDex;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.IxtaVik.Certificates;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Zertifikate der Instanz (009 TzNetClient.Certificates.cs), wie der Server-Agent sie zeigt und setzt: 030 ServerCertificateManager
    /// über 013 TzServerAgent (CMD_GLOBAL_GET_CERTIFICATES, _GET_CERTIFICATE, _SET_CERTIFICATE) gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentCertificateTests
    {
        readonly TzServerFixture fixture;

        public AgentCertificateTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
            // die Instanz steht in der Liste der Instanzen, wie FenvaVik -install sie schreibt (der Server des Tests hat nur die Vorgabe)
            if (TzServer.Settings.GetInstanceByName(TzServer.Settings.Current.Name) == null)
                TzServer.Settings.Instances.Add(TzServer.Settings.Current);
        }

        // Der Server listet die Zertifikate seines Speichers LocalMachine\My, gibt das seiner Instanz heraus und nimmt es
        // wieder weg; die gespeicherten Einstellungen der Instanz folgen.
        [Fact]
        public void TheInstanceCertificateIsListedReadAndCleared()
        {
            X509Certificate2 cert = CertificateManagerTests.CreateCertificate("Obbenix Agent Test " + Guid.NewGuid().ToString("N"), X509Certificate2Data.serverOID);
            ObbenixInstance instance = TzServer.Settings.Current;
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            try
            {
                using (TzServerAgent agent = AgentServerTests.Connect(fixture))
                {
                    var manager = new ServerCertificateManager(null, agent, instance.Name);
                    Assert.Contains(cert.Thumbprint, manager.GetCertificates(false).Select(c => c.Thumbprint));

                    // (ohne "nur SSL": die Verbindung des Tests ist unverschlüsselt)
                    instance.CertThumbprint = cert.Thumbprint;
                    Assert.Equal(cert.Thumbprint, manager.GetCertificate(cert.Thumbprint)?.Thumbprint);

                    Assert.True(manager.SetCertificate(null));
                    Assert.Equal(string.Empty, instance.CertThumbprint);
                    Assert.False(instance.OnlySSL);
                    Assert.Equal(string.Empty, ServiceLocator.SettingsProvider.Settings.GetInstanceByName(instance.Name).CertThumbprint);
                }
            }
            finally
            {
                instance.CertThumbprint = string.Empty;
                instance.OnlySSL = false;
                store.Remove(cert);
                store.Close();
            }
        }
    }
}
