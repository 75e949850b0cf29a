using DradeRia.PaymentOrder;
using IxtaVik.PaymentOrder;
using LanviRa;
using LanviRa.EBICS;
using SelviRel;
using Xunit;
using ZALVILIX;

namespace Obbenix.Tests.Ebics
{
    /// <summary>
    /// Gespeicherte Bank- und Zahlungsauftrags-Einstellungen (CustomSerializer, PublicSettingsSerializer, PaymentOrderSettingsManager).
    /// </summary>
    public class BankSettingsSerializationTests
    {
        [Fact]
        public void EbicsSettings_RoundTrip_KeepsKeysAndBankKeys()
        {
            var settings = new EBICSServerSettings { HostID = "OBBENIXBANK", PartnerID = "P1", UserID = "U1", Version = EbicsVersion.H005, SignKey = EbicsBankStandIn.NewKey() };
            settings.EncryptionPubKey = new EbicsPubKey(EbicsBankStandIn.NewKey(), SecurityVersion.E002);

            var copy = Assert.IsType<EBICSServerSettings>(CustomSerializer.Deserialize(CustomSerializer.Serialize(settings, false)));

            Assert.Equal(EbicsVersion.H005, copy.Version);
            Assert.Equal(settings.SignKey.ToXmlString(), copy.SignKey.ToXmlString());
            Assert.Equal(settings.EncryptionPubKey.GetDigestString(), copy.EncryptionPubKey.GetDigestString());
            Assert.Equal(SecurityVersion.E002, copy.EncryptionPubKey.Version);
            Assert.Equal("camt.053", copy.Camt053ServiceParams.MsgName);
        }

        [Fact]
        public void PublicSettings_OldSynchronizeFlags_MoveToSettingsLevel()
        {
            var old = new PublicSettings { Synchronize = false };
            old.CamtSettings.Synchronize = true;
            old.Pain001Settings.SpecificationVersion = SpecificationVersion.V03;

            var settings = PublicSettingsSerializer.Deserialize(PublicSettingsSerializer.Serialize(old));

            Assert.True(settings.Synchronize);
            Assert.Null(settings.CamtSettings.Synchronize);
            Assert.Null(settings.Pain001Settings.Synchronize);
            Assert.Equal(SpecificationVersion.V03, settings.Pain001Settings.SpecificationVersion);
            Assert.Equal(DefaultTextFields.TextFields, PublicSettingsSerializer.Deserialize(" ").TextFields);
        }

        [Fact]
        public void PaymentOrderSettings_RoundTrip_KeepsTypeAndValues()
        {
            var settings = new PayblesOrderSettings_Pain001 { FilePath = "/tmp/out.xml", IsBatchBooking = false, ChargeBearer = ChargeBearerTypeCode.SHAR };

            var copy = Assert.IsType<PayblesOrderSettings_Pain001>(PaymentOrderSettingsManager.SettingsFromString(PaymentOrderSettingsManager.SettingsToString(settings)));

            Assert.Equal("/tmp/out.xml", copy.FilePath);
            Assert.False(copy.IsBatchBooking);
            Assert.Equal(ChargeBearerTypeCode.SHAR, copy.ChargeBearer);
        }
    }
}
