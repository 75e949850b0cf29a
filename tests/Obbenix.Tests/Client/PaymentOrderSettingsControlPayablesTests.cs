using IxtaVik;
using IxtaVik.PaymentOrder;
using PelvaTor.Classes.PaymentOrder;
using PelvaTor.Features.PaymentOrder;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Einstellungen der DTA- und EZAG-Aufträge der Kreditoren im Dialog des Zahlungsauftrag-Fensters
	/// (PaymentOrderSettingsForm, wie FormPaymentOrder ihn mit der Schaltfläche Einstellungen öffnet): der Dialog legt für
	/// die Einstellungen der Auftragsart ihr Steuerelement an (PaymentOrderSettingsControl_Payables_DTA/_EZAG), dieses
	/// schreibt seine Werte in die Einstellungen, und diese kommen aus dem Text zurück, den das Fenster im Auftrag
	/// speichert (orderSettings, PaymentOrderSettingsManager).
	/// </summary>
	public class PaymentOrderSettingsControlPayablesTests
	{
		[Fact]
		public void DtaControlWritesItsSettingsIntoTheOrder()
		{
			var loaded = new PayblesOrderSettings_DTA { FilePath = "/tmp/Lieferanten.dta", SenderID = "ALT01" };
			using (var form = new PaymentOrderSettingsForm())
			{
				form.PaymentOrderSettingsControl.LoadSettings(loaded);
				var control = Assert.IsType<PaymentOrderSettingsControl_Payables_DTA>(form.PaymentOrderSettingsControl.SettingsControl);
				Assert.Equal("ALT01", control.SenderID);
				Assert.Equal(TzDTAFeeChargeType.Split, control.FeeChargeType);

				control.SenderID = " BANK7 ";
				control.CreatorID = "OBB42";
				control.FeeChargeType = TzDTAFeeChargeType.Payee;
				control.UseIBAN = true;
				control.CombineRoterES = true;

				string orderSettings = PaymentOrderSettingsManager.SettingsToString(form.PaymentOrderSettingsControl.GetSettings());
				var saved = Assert.IsType<PayblesOrderSettings_DTA>(PaymentOrderSettingsManager.SettingsFromString(orderSettings));
				Assert.Equal(TzPaymentOrderType.DTA, saved.OrderType);
				Assert.Equal("/tmp/Lieferanten.dta", saved.FilePath);
				Assert.Equal("BANK7", saved.SenderID);
				Assert.Equal("OBB42", saved.CreatorID);
				Assert.Equal(TzDTAFeeChargeType.Payee, saved.FeeChargeType);
				Assert.True(saved.UseIBAN);
				Assert.True(saved.CombineRoterES);
				Assert.False(saved.CombineIBAN);
				Assert.Equal("BANK7", control.ReportProperties["sender"]);
			}
		}

		[Fact]
		public void TheReportOfTheOrderGetsTheChosenCombineFlags()
		{
			using (var form = new PaymentOrderSettingsForm())
			{
				form.PaymentOrderSettingsControl.LoadSettings(new PayblesOrderSettings_DTA());
				var dta = Assert.IsType<PaymentOrderSettingsControl_Payables_DTA>(form.PaymentOrderSettingsControl.SettingsControl);
				dta.CombineRoterES = true;
				dta.CombineIBAN = true;
				Assert.Equal(true, dta.ReportProperties["combineRoterES"]);
				Assert.Equal(false, dta.ReportProperties["combineFremdwahrung"]);
				Assert.Equal(true, dta.ReportProperties["combineIBAN"]);

				form.PaymentOrderSettingsControl.LoadSettings(new PayblesOrderSettings_EZAG());
				var ezag = Assert.IsType<PaymentOrderSettingsControl_Payables_EZAG>(form.PaymentOrderSettingsControl.SettingsControl);
				ezag.CombineFremdwahrung = true;
				Assert.Equal(false, ezag.ReportProperties["combineRoterES"]);
				Assert.Equal(true, ezag.ReportProperties["combineFremdwahrung"]);
			}
		}

		[Fact]
		public void EzagControlWritesItsSettingsIntoTheOrder()
		{
			var loaded = new PayblesOrderSettings_EZAG();
			Assert.Equal("EZAGFile.ezag", loaded.FilePath);
			using (var form = new PaymentOrderSettingsForm())
			{
				form.PaymentOrderSettingsControl.LoadSettings(loaded);
				var control = Assert.IsType<PaymentOrderSettingsControl_Payables_EZAG>(form.PaymentOrderSettingsControl.SettingsControl);
				// Vorgabe der EZAG-Einstellungen: Gebühren zu Lasten des Auftraggebers (OUR)
				Assert.Equal(TzEZAGFeeChargeType.Issuer, control.FeeChargeType);
				Assert.Equal(TzPaymentOrderType.EZAG, control.PaymentOrderType);

				control.FeeChargeType = TzEZAGFeeChargeType.Payee;
				control.UseIBAN = true;
				control.CombineFremdwahrung = true;

				string orderSettings = PaymentOrderSettingsManager.SettingsToString(form.PaymentOrderSettingsControl.GetSettings());
				var saved = Assert.IsType<PayblesOrderSettings_EZAG>(PaymentOrderSettingsManager.SettingsFromString(orderSettings));
				Assert.Equal(TzEZAGFeeChargeType.Payee, saved.FeeChargeType);
				Assert.True(saved.UseIBAN);
				Assert.True(saved.CombineFremdwahrung);
				Assert.Equal("EZAGFile.ezag", saved.FilePath);
				Assert.Equal(TzPersonRole.CreditorPerson, saved.GetPersonRole());
			}
		}
	}
}
