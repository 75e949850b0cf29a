using System.Windows.Forms;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Zugangsdaten der E-Rechnungen (015 EInvoiceManager) in den Einstellungen des Besitzers (Mandantenkonfiguration):
	/// gespeichert und wieder gelesen; eingerichtet erst mit eingeschalteten E-Rechnungen und Zugangsdaten.
	/// </summary>
	public class EInvoiceManagerTests
	{
		/// <summary>Besitzer wie die Mandanteneigenschaften: Einstellungen als Text, E-Rechnungen ein oder aus</summary>
		class Owner : IEinvoiceManager
		{
			public string Settings { get; set; }
			public bool Activated { get; set; }
			public int CredentialsAsked;
			public DialogResult SetCredentials()
			{
				CredentialsAsked++;
				return DialogResult.Cancel;
			}
		}

		[Fact]
		public void CredentialsAreKeptInTheOwnersSettingsAndMakeTheClientIntegrated()
		{
			Owner owner = new Owner { Activated = true };
			EInvoiceManager manager = new EInvoiceManager(owner) { UserName = "mueller", Password = "geheim", AccountNum = "41010" };
			Assert.False(new EInvoiceManager(owner).IsIntegrated);

			manager.SaveSettings();
			EInvoiceManager read = new EInvoiceManager(owner);
			read.LoadSettings(true);
			Assert.Equal("mueller", read.UserName);
			Assert.Equal("geheim", read.Password);
			Assert.Equal("41010", read.AccountNum);
			Assert.Equal(0, owner.CredentialsAsked);
			Assert.True(read.IsIntegrated);

			// ausgeschaltete E-Rechnungen: trotz Zugangsdaten nicht eingerichtet
			owner.Activated = false;
			Assert.False(read.IsIntegrated);
		}

		[Fact]
		public void UnreadableSettingsCountAsMissingAndTheOwnerIsAskedForCredentials()
		{
			Owner owner = new Owner { Activated = true, Settings = "<EInvoice><userName>halb" };
			EInvoiceManager manager = new EInvoiceManager(owner);
			manager.LoadSettings(true);
			Assert.Equal(string.Empty, manager.UserName);
			Assert.Equal(1, owner.CredentialsAsked);
			Assert.False(manager.IsIntegrated);
		}
	}
}
