using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using LanviRa.EBICS;
using SelviRel;
using Xunit;
using ZALVILIX;

namespace Obbenix.Tests.Ebics
{
    /// <summary>
    /// EBICS-Client (002) über EBICSServerManager gegen den Bank-Stand-in (stubs/EbicsBank), einmal je Testklasse gestartet.
    /// </summary>
    public class EbicsClientTests : IClassFixture<EbicsBankStandIn>
    {
        private readonly EbicsBankStandIn _bank;

        public EbicsClientTests(EbicsBankStandIn bank)
        {
            _bank = bank;
        }

        private static BCRequest UploadRequest(string content)
        {
            var request = new BCRequest();
            request.RequestContent.Add(new BCContentFile { ID = "ORDER1", Name = "ORDER1.xml", Content = content });
            return request;
        }

        private string[] Uploads(string userID)
        {
            string folder = Path.Combine(_bank.DataDir, "upload", EbicsBankStandIn.PartnerID + "_" + userID);
            return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        }

        [Fact]
        public async Task KeyInitialisation_IniHiaHpb_SubscriberKeysAtBankAndBankKeysInSettings()
        {
            var settings = _bank.CreateSettings("USER1");
            await _bank.InitialiseAsync(settings);

            string subscriber = Path.Combine(_bank.DataDir, "subscribers", "PARTNER1_USER1");
            Assert.Contains(Convert.ToBase64String(settings.SignKey.Modulus), File.ReadAllText(Path.Combine(subscriber, "signature.xml")));
            Assert.Contains(Convert.ToBase64String(settings.EncryptionKey.Modulus), File.ReadAllText(Path.Combine(subscriber, "encryption.xml")));

            var bankAuth = new RSACryptoServiceProvider();
            bankAuth.FromXmlString(File.ReadAllText(Path.Combine(_bank.DataDir, "bank", "authentication.xml")));
            Assert.Equal(bankAuth.ExportParameters(false).Modulus, settings.AuthenticationPubKey.Modulus);
            Assert.Equal(SecurityVersion.X002, settings.AuthenticationPubKey.Version);
            Assert.Equal(SecurityVersion.E002, settings.EncryptionPubKey.Version);
        }

        [Fact]
        public async Task Upload_Pain001_IsStoredAtTheBank()
        {
            var settings = _bank.CreateSettings("USER2");
            var manager = await _bank.InitialiseAsync(settings);
            string pain001 = EbicsTestData.Pain001();

            var response = await manager.SendFilesRequestAsync(UploadRequest(pain001));

            Assert.True(response.CommandOK);
            string stored = Assert.Single(Uploads("USER2"));
            Assert.EndsWith("_pain.001.xml", stored);
            Assert.Equal(pain001, File.ReadAllText(stored));
        }

        [Fact]
        public async Task Download_Camt053InSegments_IsReadBy006()
        {
            var settings = _bank.CreateSettings("USER3");
            var manager = await _bank.InitialiseAsync(settings);
            string folder = Path.Combine(_bank.DataDir, "download", "camt.053");
            Directory.CreateDirectory(folder);
            File.Copy(EbicsTestData.Camt053File, Path.Combine(folder, "stmt-2026-11.xml"), true);

            var request = new BCRequest { DateFrom = new DateTime(2026, 12, 1), DateUntil = new DateTime(2026, 12, 31) };
            request.Managers.Add(typeof(camt_053_001Manager));
            var response = await manager.GetFilesRequestAsync(request);

            Assert.True(response.CommandOK);
            var file = Assert.Single(response.ResponseContent);
            var camt = Assert.IsType<camt_053_001_04Manager>(XmlDocumentManager.CreateXmlDocumentManager(file.Content));
            var statement = Assert.Single(camt.Statements);
            Assert.Equal("CH9300762011623852957", statement.IBAN);
            Assert.Equal(2, statement.Entries.Count);
        }

        [Fact]
        public async Task Upload_InSegments_IsJoinedAtTheBank()
        {
            var settings = _bank.CreateSettings("USER6");
            var manager = await _bank.InitialiseAsync(settings);
            string pain001 = EbicsTestData.Pain001();
            var order = manager.GetUploadOrder("XE2", "pain.001", settings.Pain001ServiceParams, pain001);
            order.MaximumSegmentsSize = 256;
            Assert.True(order.SegmentsCount > 1);

            Assert.True(await manager.SendOrderAsync(order));

            Assert.Equal(pain001, File.ReadAllText(Assert.Single(Uploads("USER6"))));
        }

        [Fact]
        public async Task H005_BtuUploadAndBtdDownload()
        {
            var settings = _bank.CreateSettings("USER7", EbicsVersion.H005);
            var manager = await _bank.InitialiseAsync(settings);
            Directory.CreateDirectory(Path.Combine(_bank.DataDir, "download", "camt.053"));
            File.Copy(EbicsTestData.Camt053File, Path.Combine(_bank.DataDir, "download", "camt.053", "stmt-2026-11.xml"), true);
            string pain001 = EbicsTestData.Pain001();

            Assert.True((await manager.SendFilesRequestAsync(UploadRequest(pain001))).CommandOK);
            var request = new BCRequest { DateFrom = new DateTime(2026, 12, 1), DateUntil = new DateTime(2026, 12, 31) };
            request.Managers.Add(typeof(camt_053_001Manager));
            var response = await manager.GetFilesRequestAsync(request);

            Assert.Equal(pain001, File.ReadAllText(Assert.Single(Uploads("USER7"))));
            Assert.IsType<camt_053_001_04Manager>(XmlDocumentManager.CreateXmlDocumentManager(Assert.Single(response.ResponseContent).Content));
        }

        [Fact]
        public async Task FulUploadAndFdlDownload()
        {
            var settings = _bank.CreateSettings("USER8");
            settings.pain001OrderType = "FUL";
            settings.camt53OrderType = "FDL";
            var manager = await _bank.InitialiseAsync(settings);
            Directory.CreateDirectory(Path.Combine(_bank.DataDir, "download", "camt.053"));
            File.Copy(EbicsTestData.Camt053File, Path.Combine(_bank.DataDir, "download", "camt.053", "stmt-2026-11.xml"), true);
            string pain001 = EbicsTestData.Pain001();

            Assert.True((await manager.SendFilesRequestAsync(UploadRequest(pain001))).CommandOK);
            var request = new BCRequest { DateFrom = new DateTime(2026, 12, 1), DateUntil = new DateTime(2026, 12, 31) };
            request.Managers.Add(typeof(camt_053_001Manager));
            var response = await manager.GetFilesRequestAsync(request);

            Assert.EndsWith("_pain.001.xml", Assert.Single(Uploads("USER8")));
            Assert.Single(response.ResponseContent);
        }

        [Fact]
        public async Task KeyChange_Hcs_NewKeysWorkAndOldSignatureKeyIsRefused()
        {
            var settings = _bank.CreateSettings("USER9");
            var manager = await _bank.InitialiseAsync(settings);
            var oldSignKey = settings.SignKey;
            var sign = EbicsBankStandIn.NewKey();
            var encryption = EbicsBankStandIn.NewKey();
            var authentication = EbicsBankStandIn.NewKey();

            Assert.True(await manager.SendOrderAsync(new EbicsOrderHCS(settings, sign, encryption, authentication)));
            settings.SignKey = sign;
            settings.EncryptionKey = encryption;
            settings.AuthenticationKey = authentication;

            Assert.True(await manager.SendHPBAsync());
            Assert.True((await manager.SendFilesRequestAsync(UploadRequest(EbicsTestData.Pain001()))).CommandOK);
            settings.SignKey = oldSignKey;
            var error = await Assert.ThrowsAsync<Exception>(() => manager.SendFilesRequestAsync(UploadRequest(EbicsTestData.Pain001())));
            Assert.Contains("091301", error.Message);
        }

        [Fact]
        public async Task Download_WithoutDateRange_ReceiptMarksFilesFetched()
        {
            var settings = _bank.CreateSettings("USER5");
            var manager = await _bank.InitialiseAsync(settings);
            string folder = Path.Combine(_bank.DataDir, "download", "camt.054");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "ntfctn-1.xml"), File.ReadAllText(EbicsTestData.Camt053File)
                .Replace("camt.053.001.04", "camt.054.001.04").Replace("BkToCstmrStmt", "BkToCstmrDbtCdtNtfctn").Replace("Stmt>", "Ntfctn>"));
            var request = new BCRequest();
            request.Managers.Add(typeof(camt_054_001Manager));

            var first = await manager.GetFilesRequestAsync(request);
            var second = await manager.GetFilesRequestAsync(request);

            Assert.IsType<camt_054_001_04Manager>(XmlDocumentManager.CreateXmlDocumentManager(Assert.Single(first.ResponseContent).Content));
            Assert.True(second.CommandOK);
            Assert.Empty(second.ResponseContent);
        }

        [Fact]
        public async Task Download_UnknownSubscriber_FailsWithEbicsUserUnknown()
        {
            var settings = _bank.CreateSettings("STRANGER");
            settings.AuthenticationPubKey = new EbicsPubKey(EbicsBankStandIn.NewKey(), SecurityVersion.X002);
            settings.EncryptionPubKey = new EbicsPubKey(EbicsBankStandIn.NewKey(), SecurityVersion.E002);
            var manager = new EBICSServerManager();
            manager.Connect(settings, new PublicSettings());

            var request = new BCRequest();
            request.Managers.Add(typeof(camt_053_001Manager));
            Assert.False((await manager.GetFilesRequestAsync(request)).CommandOK);

            var error = await Assert.ThrowsAsync<Exception>(() => manager.SendOrderAsync(manager.GetDownloadOrder("Z53", null, null, "camt.053", settings.Camt053ServiceParams)));
            Assert.Contains("091003", error.Message);
        }

        [Fact]
        public async Task Upload_SignedWithAnotherKey_IsRefusedWithSignatureVerificationFailed()
        {
            var settings = _bank.CreateSettings("USER4");
            var manager = await _bank.InitialiseAsync(settings);
            settings.SignKey = EbicsBankStandIn.NewKey();

            var error = await Assert.ThrowsAsync<Exception>(() => manager.SendFilesRequestAsync(UploadRequest(EbicsTestData.Pain001())));

            Assert.Contains("091301", error.Message);
            Assert.Empty(Uploads("USER4"));
        }
    }
}
