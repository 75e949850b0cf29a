using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using LanviRa.EBICS;
using Obbenix.Core.Bcl.EBICS.Keys;
using SelviRel;

namespace Obbenix.Tests.Ebics
{
    /// <summary>
    /// Startet stubs/EbicsBank auf einem freien Port von 127.0.0.1 mit einem leeren Datenordner und den Teilnehmern
    /// PARTNER1/USER1 bis USER9; Downloads in Segmenten von 512 Bytes, damit die Segmentierung mitläuft.
    /// </summary>
    public sealed class EbicsBankStandIn : IDisposable
    {
        public const string HostID = "OBBENIXBANK";
        public const string PartnerID = "PARTNER1";

        private readonly StandInProcess _process;

        public string Url { get; }
        public string DataDir { get; }

        public EbicsBankStandIn()
        {
            DataDir = Path.Combine(Path.GetTempPath(), "ebicsbank-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            File.WriteAllLines(Path.Combine(DataDir, "subscribers.txt"), new[] { "PARTNER1 USER1", "PARTNER1 USER2", "PARTNER1 USER3", "PARTNER1 USER4", "PARTNER1 USER5", "PARTNER1 USER6", "PARTNER1 USER7", "PARTNER1 USER8", "PARTNER1 USER9" });

            _process = new StandInProcess("stubs/EbicsBank/bin/Debug/EbicsBank.exe", $"--host {HostID} --data \"{DataDir}\" --segment-size 512");
            Url = $"http://127.0.0.1:{_process.Port}/";
        }

        /// <summary>Einstellungen eines Teilnehmers mit frisch erzeugten Schlüsseln (noch ohne Bankschlüssel).</summary>
        public EBICSServerSettings CreateSettings(string userID, EbicsVersion version = EbicsVersion.H004)
        {
            return new EBICSServerSettings
            {
                Url = Url,
                HostID = HostID,
                PartnerID = PartnerID,
                UserID = userID,
                Version = version,
                SignKey = NewKey(),
                AuthenticationKey = NewKey(),
                EncryptionKey = NewKey(),
            };
        }

        /// <summary>Verbindet und führt INI, HIA und HPB aus.</summary>
        public async Task<EBICSServerManager> InitialiseAsync(EBICSServerSettings settings)
        {
            var manager = new EBICSServerManager();
            manager.Connect(settings, new PublicSettings());
            await manager.SendINIAsync();
            await manager.SendHIAAsync();
            await manager.SendHPBAsync();
            return manager;
        }

        public static RsaKey NewKey()
        {
            return new RsaKey(new RSACryptoServiceProvider(2048) { PersistKeyInCsp = false });
        }

        public void Dispose()
        {
            _process.Dispose();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
