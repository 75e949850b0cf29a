using System;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Versionsliste des Servers für das Update des Clients (026 FenvaVikFileProvider.GetFolders, EnumUpdatesVersions:
    /// OnUpdate.GetVersionList) über einen angemeldeten TzClientManager gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class UpdateVersionTests
    {
        readonly TzServerFixture fixture;

        public UpdateVersionTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        // Ohne Setup-Datei beim Server antwortet er FileNotFound; der Provider wirft dessen Text.
        [Fact]
        public void VersionListWithoutSetupFileIsFileNotFound()
        {
            using (var manager = new TzClientManager(true, false))
            {
                UserListScreenTests.LoginTopUser(manager, fixture);
                var provider = new FenvaVikFileProvider(null, manager, true);
                Exception ex = Assert.ThrowsAny<Exception>(() => provider.GetFolders());
                Assert.Equal(TzErrorProvider.ErrorMessage(TzCommandError.FileNotFound), ex.Message);
                manager.Logout();
            }
        }

        // Das Update bei der Anmeldung (TzFormLogin → UpdateWindow) hat einen eigenen Manager ohne Anmeldemaske: er meldet
        // sich still an und fragt den Server.
        [Fact]
        public void OwnManagerLogsInAndAsksTheServer()
        {
            var provider = new FenvaVikFileProvider(null, "127.0.0.1:" + fixture.Server.Port, "TopUser", string.Empty, null, null, false, true);
            try
            {
                string message;
                Assert.True(provider.Connect(out message), message);
                Exception ex = Assert.ThrowsAny<Exception>(() => provider.GetFolders());
                Assert.Equal(TzErrorProvider.ErrorMessage(TzCommandError.FileNotFound), ex.Message);
            }
            finally
            {
                provider.Disconnect();
            }
        }
    }
}
