using System;
using System.IO;
using IxtaVik.Ftp;
using Xunit;

namespace Obbenix.Tests.Ftp
{
    /// <summary>FTP synchronization (ExFTPConnection.Synchronize -> FTPSynchronizer) against MiniFtpServer on 127.0.0.1.</summary>
    public class FTPSynchronizerTests : IDisposable
    {
        private readonly string serverRoot = Path.Combine(Path.GetTempPath(), "ftpsrv-" + Guid.NewGuid().ToString("N"));
        private readonly string local = Path.Combine(Path.GetTempPath(), "ftploc-" + Guid.NewGuid().ToString("N"));
        private readonly MiniFtpServer server;

        public FTPSynchronizerTests()
        {
            Directory.CreateDirectory(Path.Combine(serverRoot, "up"));
            Directory.CreateDirectory(Path.Combine(local, "sub"));
            server = new MiniFtpServer(serverRoot);
        }

        private ExFTPConnection Connect(string password = "secret")
        {
            var ftp = new ExFTPConnection { ServerAddress = "127.0.0.1", ServerPort = server.Port, UserName = "obbenix", Password = password };
            ftp.KeepAliveIdle = false;
            ftp.Connect();
            return ftp;
        }

        private string Remote(string path) => File.ReadAllText(Path.Combine(serverRoot, path));

        [Fact]
        public void SynchronizeUploadsLocalTreeToServer()
        {
            File.WriteAllText(Path.Combine(local, "pain001.xml"), "<Document/>");
            File.WriteAllText(Path.Combine(local, "sub", "camt053.xml"), "<Stmt/>");
            using (var ftp = Connect())
            {
                ftp.Synchronize(local, "/up");
                Assert.Equal("/", ftp.ServerDirectory);
                ftp.Close();
            }
            Assert.Equal("<Document/>", Remote("up/pain001.xml"));
            Assert.Equal("<Stmt/>", Remote("up/sub/camt053.xml"));
        }

        [Fact]
        public void SecondSyncSkipsUnchangedAndDeletesRemoteOrphans()
        {
            File.WriteAllText(Path.Combine(local, "keep.txt"), "keep");
            File.WriteAllText(Path.Combine(serverRoot, "up", "old.txt"), "old");
            File.WriteAllText(Path.Combine(serverRoot, "up", "keep.txt"), "server copy");
            File.SetLastWriteTimeUtc(Path.Combine(serverRoot, "up", "keep.txt"), DateTime.UtcNow.AddHours(1));
            using (var ftp = Connect())
            {
                ftp.Synchronize(local, "/up", new FTPSyncRules { DeleteIfSourceAbsent = true });
                ftp.Close();
            }
            Assert.False(File.Exists(Path.Combine(serverRoot, "up", "old.txt")));
            Assert.Equal("server copy", Remote("up/keep.txt"));
        }

        [Fact]
        public void SynchronizeDownloadsNewerServerFilesAndSkipsFilteredOnes()
        {
            Directory.CreateDirectory(Path.Combine(serverRoot, "up", "in"));
            File.WriteAllText(Path.Combine(serverRoot, "up", "in", "camt054.xml"), "<Ntfctn/>");
            File.WriteAllText(Path.Combine(serverRoot, "up", "readme.txt"), "skip");
            var rules = new FTPSyncRules { Direction = TransferDirection.DOWNLOAD, FileNameFilter = "*.xml" };
            using (var ftp = Connect())
            {
                ftp.Synchronize(local, "/up", rules);
                ftp.Close();
            }
            Assert.Equal("<Ntfctn/>", File.ReadAllText(Path.Combine(local, "in", "camt054.xml")));
            Assert.False(File.Exists(Path.Combine(local, "readme.txt")));
        }

        [Fact]
        public void MultipleDeleteDirectoriesRemovesTheServerTree()
        {
            Directory.CreateDirectory(Path.Combine(serverRoot, "up", "old", "in"));
            File.WriteAllText(Path.Combine(serverRoot, "up", "old", "in", "camt054.xml"), "<Ntfctn/>");
            var ftp = new ExFTPClient { RemoteHost = "127.0.0.1", ControlPort = server.Port };
            ftp.Connect();
            ftp.Login("obbenix", "secret");
            ftp.MultipleDeleteDirectories("/up/old");
            ftp.Quit();
            Assert.False(Directory.Exists(Path.Combine(serverRoot, "up", "old")));
        }

        [Fact]
        public void ConnectWithWrongPasswordThrowsFTPException()
        {
            Assert.ThrowsAny<FTPException>(() => Connect("wrong"));
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(serverRoot, true);
            Directory.Delete(local, true);
        }
    }
}
