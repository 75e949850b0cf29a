using System;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Anmeldeeinstellungen des PelvaTor (TzFormLogin): Server, Benutzer und Passwortschlüssel einer Anmeldung
	/// werden gemerkt und beim nächsten Start (Registry) wieder angeboten.
	/// </summary>
	public class TzClientSettingsTests
	{
		/// <summary>Die Einstellungen unter einem eigenen Schlüssel, damit der Test keine echte Anmeldung ändert.</summary>
		class TestSettings : PelvaTor.TzClientSettings
		{
			public override string REG_KEY
			{
				get { return @"Software\Obbenix Software\Obbenix Tests\PelvaTor"; }
			}
		}

		[Fact]
		public void ALoginIsRememberedAcrossStartsWithItsPassKeyAndSsl()
		{
			TestSettings first = new TestSettings();
			try
			{
				first.UseSSL = true;
				first.Ip = "srv-test:9100";
				first.Login = "anna";
				first.AddSLP(first.Ip, first.Login, "KEY-1", true);
				first.AddSLP("srv-test:9100", "bruno", "KEY-2", false);
				Assert.True(first.Save());

				TestSettings next = new TestSettings();
				Assert.True(next.Load());
				Assert.Contains("anna", next.GetLogins("srv-test:9100"), StringComparer.OrdinalIgnoreCase);
				Assert.Contains("bruno", next.GetLogins("srv-test:9100"), StringComparer.OrdinalIgnoreCase);

				next.UseSSL = false;
				Assert.True(next.UseSLP("srv-test:9100", "anna"));
				Assert.Equal("KEY-1", next.PassKey);
				Assert.True(next.UseSSL);
				Assert.Equal("anna", next.Login);
				Assert.Equal("srv-test:9100", next.Ip);

				// ohne "Passwort speichern" bleibt kein Schlüssel zurück
				Assert.True(next.UseSLP("srv-test:9100", "bruno"));
				Assert.Equal(string.Empty, next.PassKey);
			}
			finally
			{
				first.DeleteReg();
			}
		}

		/// <summary>Die Einstellungen der SAPI (DradaVel) unter einem eigenen Schlüssel</summary>
		class ApiSettings : DradaVel.TzClientSettings
		{
			public override string REG_KEY
			{
				get { return @"Software\Obbenix Software\Obbenix Tests\API"; }
			}
		}

		[Fact]
		public void ApiSettingsOfTheMachineAreReadWhenTheUserHasNone()
		{
			ApiSettings machine = new ApiSettings { LoginName = "anna", ServerAddress = "srv-test:9100" };
			try
			{
				machine.DeleteReg();
				Assert.True(machine.Save(true));

				ApiSettings user = new ApiSettings();
				Assert.True(user.Load());
				Assert.Equal("anna", user.LoginName);
				Assert.Equal("srv-test:9100", user.ServerAddress);
			}
			finally
			{
				machine.DeleteReg();
			}
		}
	}
}
