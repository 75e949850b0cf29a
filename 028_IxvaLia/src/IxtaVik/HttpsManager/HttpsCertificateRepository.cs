using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace IxtaVik.HttpsManager
{
    /// <summary>
    /// Bindung eines Zertifikats an einen Port des HTTPS-Servers (IP, Port, Anwendung).
    /// </summary>
    public class CertificateBinding
    {
        public CertificateBinding(string thumbprint, StoreName storeName, IPEndPoint ipPort, string appId, object options)
        {
            Thumbprint = thumbprint;
            StoreName = storeName;
            IpPort = ipPort;
            AppId = appId;
        }

        public string Thumbprint { get; private set; }
        public StoreName StoreName { get; private set; }
        public IPEndPoint IpPort { get; private set; }
        public string AppId { get; private set; }
    }

    /// <summary>
    /// Zertifikatsbindungen des HTTPS-Servers. Unter Windows hält sie HTTP.sys; der HttpListener von Mono liest das
    /// Zertifikat eines Ports aus ~/.config/.mono/httplistener/&lt;port&gt;.cer und &lt;port&gt;.pvk. Diese Klasse führt die
    /// Bindungen dort: Zertifikat und Schlüssel aus dem Speicher, dazu &lt;port&gt;.binding mit Fingerabdruck und Anwendung.
    /// </summary>
    public class HttpsCertificateRepository
    {
        private readonly string _folder;

        public HttpsCertificateRepository()
        {
            _folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
        }

        public IEnumerable<CertificateBinding> Query()
        {
            if (!Directory.Exists(_folder))
                return new CertificateBinding[0];

            var bindings = new List<CertificateBinding>();
            foreach (string file in Directory.GetFiles(_folder, "*.binding"))
            {
                int port;
                if (!int.TryParse(Path.GetFileNameWithoutExtension(file), out port))
                    continue;
                string[] parts = File.ReadAllText(file).Trim().Split('\t');
                if (parts.Length < 3)
                    continue;
                StoreName storeName;
                Enum.TryParse(parts[1], out storeName);
                bindings.Add(new CertificateBinding(parts[0], storeName, new IPEndPoint(IPAddress.Any, port), parts[2], null));
            }
            return bindings;
        }

        public void Delete(IPEndPoint ipPort)
        {
            foreach (string ext in new[] { ".binding", ".cer", ".pvk" })
            {
                string file = Path.Combine(_folder, ipPort.Port + ext);
                if (File.Exists(file))
                    File.Delete(file);
            }
        }

        public void Bind(CertificateBinding binding)
        {
            X509Certificate2 certificate = FindCertificate(binding.Thumbprint, binding.StoreName);
            if (certificate == null)
                throw new InvalidOperationException("Certificate not found: " + binding.Thumbprint);
            var rsa = certificate.PrivateKey as RSACryptoServiceProvider;
            if (rsa == null)
                throw new InvalidOperationException("Certificate has no RSA private key: " + binding.Thumbprint);

            Directory.CreateDirectory(_folder);
            string prefix = Path.Combine(_folder, binding.IpPort.Port.ToString());
            File.WriteAllBytes(prefix + ".cer", certificate.Export(X509ContentType.Cert));
            File.WriteAllBytes(prefix + ".pvk", ToPvk(rsa.ExportCspBlob(true)));
            File.WriteAllText(prefix + ".binding", string.Join("\t", binding.Thumbprint, binding.StoreName, binding.AppId));
        }

        private static X509Certificate2 FindCertificate(string thumbprint, StoreName storeName)
        {
            foreach (StoreLocation location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                var store = new X509Store(storeName, location);
                try
                {
                    store.Open(OpenFlags.ReadOnly);
                    var found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                    if (found.Count > 0)
                        return found[0];
                }
                finally
                {
                    store.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// Privater Schlüssel im PVK-Format (unverschlüsselt): Kopf und der CAPI-Schlüsselblock.
        /// </summary>
        private static byte[] ToPvk(byte[] privateKeyBlob)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(0xb0b5f11eu);  // Kennung
                writer.Write(0u);           // reserviert
                writer.Write(1u);           // Schlüsselart: Austausch
                writer.Write(0u);           // nicht verschlüsselt
                writer.Write(0u);           // keine Salzlänge
                writer.Write((uint)privateKeyBlob.Length);
                writer.Write(privateKeyBlob);
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
