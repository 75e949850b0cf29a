using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SelviRel;
using Xunit;
using ZALVILIX;

namespace Obbenix.Tests.Ebics
{
    /// <summary>
    /// Ein sshd von Debians openssh-server auf einem freien Port von 127.0.0.1, mit eigener Konfiguration im Temp-Ordner:
    /// Anmeldung des laufenden Benutzers nur mit dem Schlüssel aus authorized_keys (ssh-rsa, wie SSH.NET 2020 signiert), SFTP.
    /// </summary>
    public sealed class LocalSshd : IDisposable
    {
        private readonly Process _process;

        public int Port { get; }
        public string Root { get; }
        public string AuthorizedKeys => Path.Combine(Root, "authorized_keys");
        public string BankFolder => Path.Combine(Root, "bank");

        public LocalSshd()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Root = Path.Combine(Path.GetTempPath(), "sshd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(BankFolder);
            File.WriteAllText(AuthorizedKeys, string.Empty);
            Run("ssh-keygen", $"-q -t ed25519 -N \"\" -f \"{Path.Combine(Root, "hostkey")}\"");
            Directory.CreateDirectory("/run/sshd");
            File.WriteAllText(Path.Combine(Root, "sshd_config"), string.Join("\n",
                "ListenAddress 127.0.0.1",
                "Port " + Port,
                "HostKey " + Path.Combine(Root, "hostkey"),
                "PidFile " + Path.Combine(Root, "sshd.pid"),
                "AuthorizedKeysFile " + AuthorizedKeys,
                "PubkeyAcceptedAlgorithms +ssh-rsa",
                "PasswordAuthentication no",
                "KbdInteractiveAuthentication no",
                "UsePAM no",
                "StrictModes no",
                "PermitRootLogin prohibit-password",
                "AllowUsers " + Environment.UserName,
                "Subsystem sftp internal-sftp",
                ""));

            _process = Process.Start(new ProcessStartInfo("/usr/sbin/sshd", $"-D -e -f \"{Path.Combine(Root, "sshd_config")}\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            });
            Task.Run(() => _process.StandardError.ReadToEnd());
            Task.Run(() => _process.StandardOutput.ReadToEnd());
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    if (_process.HasExited)
                        break;
                    Thread.Sleep(100);
                }
            }
            Dispose();
            throw new InvalidOperationException("sshd did not start");
        }

        private static void Run(string file, string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(file + " failed");
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// SFTP-Bankverbindung (SFTPServerSettings, SFTPHelper, SFTPServerManager) gegen den lokalen sshd.
    /// </summary>
    public class SftpBankTests : IClassFixture<LocalSshd>
    {
        private readonly LocalSshd _sshd;

        public SftpBankTests(LocalSshd sshd)
        {
            _sshd = sshd;
        }

        [Fact]
        public async Task GeneratedKey_UploadPain001AndDownloadCamt053()
        {
            var settings = new SFTPServerSettings
            {
                ServerUrl = "127.0.0.1",
                Port = _sshd.Port,
                UserName = Environment.UserName,
                Pain001SubFolder = Path.Combine(_sshd.BankFolder, "pain001"),
                Camt053SubFolder = Path.Combine(_sshd.BankFolder, "camt053"),
            };
            Directory.CreateDirectory(settings.Pain001SubFolder);
            Directory.CreateDirectory(settings.Camt053SubFolder);
            await settings.GenerateKeyAsync(2048);
            File.AppendAllText(_sshd.AuthorizedKeys, settings.GeneratePublicKeyFile());

            var manager = settings.CreateManager();
            Assert.True(manager.Connect(settings, new PublicSettings()).CommandOK);

            string pain001 = EbicsTestData.Pain001();
            var upload = new BCRequest();
            upload.RequestContent.Add(new BCContentFile { ID = "ORDER7", Name = "ORDER7.xml", Content = pain001 });
            Assert.True((await manager.SendFilesRequestAsync(upload)).CommandOK);
            Assert.Equal(pain001, File.ReadAllText(Path.Combine(settings.Pain001SubFolder, "ORDER7.xml")));

            File.Copy(EbicsTestData.Camt053File, Path.Combine(settings.Camt053SubFolder, "stmt.xml"));
            var download = new BCRequest();
            download.Managers.Add(typeof(camt_053_001Manager));
            var response = await manager.GetFilesRequestAsync(download);

            Assert.True(response.CommandOK);
            var camt = Assert.IsType<camt_053_001_04Manager>(XmlDocumentManager.CreateXmlDocumentManager(Assert.Single(response.ResponseContent).Content));
            Assert.Single(camt.Statements);
        }
    }
}
