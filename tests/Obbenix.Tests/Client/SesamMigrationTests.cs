using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using IxtaVik;
using LORRADEX;
using Obbenix.Core.Migration;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Sesam;
using Obbenix.Core.Migration.Sesam.Parsers.Vats;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using PelvaTor.Features.Migration;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Sage-Migration wie sie der Assistent (FormMigration) startet: SageMigrator öffnet die Sesam-Mandanten über den
	/// Sesam-COM-Server; SesamSource liest sie mit den Parsern in das Modell, Migrator gibt es an ImportTarget, der Importer
	/// schreibt es über den Import des Servers in den Mandanten. Den Sesam-COM-Server (und den Exchange-Host von 011) gibt es
	/// hier nicht: SesamSource bekommt die Mandanten über ihre Fabrik, hier einen Sesam-Mandanten im Speicher, der die
	/// Antworten des Servers gibt.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class SesamMigrationTests
	{
		readonly TzServerFixture fixture;

		public SesamMigrationTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		#region Protokoll und Dialoge des Assistenten

		class Log : IView
		{
			public readonly List<string> Errors = new List<string>();
			public readonly List<string> Warnings = new List<string>();
			public string SavedTo;
			public bool HasErrors => Errors.Count > 0;
			public bool HasWarnings => Warnings.Count > 0;
			public void ShowInfo(string caption, string message, object infoObject = null) { }
			public void ShowError(string caption, string message, Exception exception = null) { Errors.Add(message); }
			public void ShowWarning(string caption, string message) { Warnings.Add(message); }
			public void ClearLog() { }
			public void SaveLog(string logPath) { SavedTo = logPath; }
		}

		class Progress : IProgressor
		{
			public int Value { get; set; }
			public string CustomText { get; set; }
		}

		/// <summary>Der Benutzer übernimmt keine MWST-Umwandlung und kein Konto unbekannten Typs</summary>
		class Dialogs : IVatConversionTableDialog, IAccountConvertionDialog
		{
			public IDictionary<string, Vat> GetVatMapping(ParsingVatPeriod period, string[] notMappedCodes, Obbenix.Core.Migration.Model.Vats.TemplateVatRate[] templateVats) => null;
			public IEnumerable<Account> GetConvertingAccounts(IEnumerable<Account> accounts) => new Account[0];
		}

		#endregion

		#region Sesam-Mandant im Speicher (Antworten des Sesam-COM-Servers)

		class Konto : IAlibabaKonto
		{
			public Konto(string kontoNr, string bezeichnung, short typ) { KontoNr = kontoNr; Bezeichnung = bezeichnung; Typ = typ; }
			public string Bezeichnung { get; set; }
			public string Bezeichnung2 { get; set; } = string.Empty;
			public decimal Budget => 0;
			public string Code => string.Empty;
			public bool FlagKeineLeeren => false;
			public string FwID => "CHF";
			public bool IstGeheim => false;
			public bool IstKstZwingend => false;
			public string KontoNr { get; }
			public string KostenStelle => string.Empty;
			public string SteuerID => string.Empty;
			public short Typ { get; }
			public decimal Vortrag => 0;
			public decimal VortragFW => 0;
			public decimal Saldo => 0;
			public decimal SaldoFW => 0;
			public short LoadByKontoNr(string kontoNr) => throw new NotSupportedException();
			public short Einfugen(object mandant) => throw new NotSupportedException();
			public short Schreiben(object mandant) => throw new NotSupportedException();
		}

		/// <summary>Ein Element der Kontenstruktur (Typ 0 Gruppe, 3 Konto; Wurzeln mit WurzelTyp)</summary>
		class Knoten
		{
			public int KeyNr, KeySohn, KeyBruder;
			public short Typ, WurzelTyp;
			public string KeyId, Bezeichnung;
		}

		/// <summary>Das eine Struktur-Objekt des Servers: LoadByKeyNr setzt es auf ein Element</summary>
		class Struktur : IAlibabaStruktur
		{
			readonly Dictionary<int, Knoten> knoten;
			Knoten k;
			public Struktur(Dictionary<int, Knoten> knoten, Knoten start = null) { this.knoten = knoten; k = start; }
			public short AbstandVorher => 0;
			public string Bezeichnung { get => k.Bezeichnung; set => throw new NotSupportedException(); }
			public string Bezeichnung2 { get => string.Empty; set => throw new NotSupportedException(); }
			public string CompareID => string.Empty;
			public bool FlagNeueSeite => false;
			public bool IstHaben => false;
			public string KeyId { get => k.KeyId; set => throw new NotSupportedException(); }
			public int KeyNr => k.KeyNr;
			public int KeyBruder => k.KeyBruder;
			public int KeySohn => k.KeySohn;
			public short Typ { get => k.Typ; set => throw new NotSupportedException(); }
			public bool Unsichtbar => false;
			public int KeyVater => 0;
			public short WurzelTyp { get => k.WurzelTyp; set => throw new NotSupportedException(); }
			public bool Vergleichen => false;
			public string Zaehler1 => string.Empty;
			public string Zaehler2 => string.Empty;
			public short ZaehlerTyp1 => 0;
			public short ZaehlerTyp2 => 0;
			public short LoadByKeyNr(int keyNr)
			{
				if (!knoten.TryGetValue(keyNr, out Knoten gefunden))
					return 1;
				k = gefunden;
				return 0;
			}
			public short LoadByKeyId(string keyId, int typ) => throw new NotSupportedException();
			public short Einfugen(object mandant, long keyNr, int wie) => throw new NotSupportedException();
			public void SelectCoa(int coaId) { }
		}

		class Kontenplan : IAlibabaCoa
		{
			public string Name => "Kontenplan";
			public int Id => 1;
			public bool IsMaster => true;
			public DateTime CreationDate => new DateTime(2026, 1, 1);
		}

		class Adresse : IAlibabaAdresse
		{
			public Adresse(string id, string firma) { ID = id; Firma = firma; }
			public string Anrede => string.Empty;
			public string Briefanrede => string.Empty;
			public string Code => string.Empty;
			public string EMail => string.Empty;
			public string Homepage => string.Empty;
			public string ID { get; }
			public string Firma { get; }
			public string Land => "CH";
			public string PLZ => "3000";
			public string Ort => "Bern";
			public string SortID => string.Empty;
			public string Sprache => "D";
			public string Strasse => "Marktgasse 1";
			public string Telefon1 => string.Empty;
			public string Telefon2 => string.Empty;
			public string Telefon3 => string.Empty;
			public string Telefon4 => string.Empty;
			public string Zusatz1 => string.Empty;
			public string Zusatz2 => string.Empty;
			public short LoadByID(string id) => throw new NotSupportedException();
		}

		/// <summary>Zahlungsbedingung "30 Tage netto" (ohne Skonto)</summary>
		class Zahlbed : IAlibabaZahlbed
		{
			public string ID => "30N";
			public string Text => "30 Tage netto";
			public short TageNetto => 30;
			public short Tage(int level) => 0;
			public short MahnTage(int level) => 0;
			public decimal MahnGebuer(int level) => 0;
			public float Skonto(int level) => 0;
		}

		/// <summary>Personenkonto eines Debitors (Barzahlung, Sammelkonto 1100) oder eines Kreditors; Zahlungen über das Konto, das der Mandant setzt</summary>
		class Debitor : IAlibabaPK
		{
			public Debitor(int pkNr, string adressID, bool kredi = false) { PKNr = pkNr; AdressID = adressID; IstKredi = kredi; }
			public string AdressID { get; }
			public string BankId => string.Empty;
			public string BankKto => string.Empty;
			public string BankNr => string.Empty;
			public string Code => (IstKredi ? "K" : "D") + PKNr;
			public string GKontoNr => "1100";
			public bool IstKredi { get; }
			public string KontaktPerson => "Herr Hans Muster";
			public string KontaktTelefon => string.Empty;
			public string KontoNr { get; set; } = string.Empty;
			public decimal Kreditlimite => 5000;
			public string KundenNr => string.Empty;
			public short Mahnlock => 0;
			public string PkIndex => string.Empty;
			public int PKNr { get; }
			public decimal Umsatz => 0;
			public decimal Umsatz1 => 0;
			public decimal Umsatz2 => 0;
			public string Zahlungsbedingung => "30N";
			public short Zahlungsart => 0;
			public string IBAN => string.Empty;
			public short LoadByPKNr(int pkNr) => throw new NotSupportedException();
		}

		/// <summary>Eine Zeile einer Sesam-Buchung (Beleg und Index)</summary>
		class Zeile
		{
			public int BelegNr;
			public short BelegIndex;
			public DateTime Datum;
			public string KontoNr, GKontoNr = string.Empty, SteuerID = string.Empty, Text, OPNr = string.Empty;
			public decimal Betrag, BetragSteuer;
			public decimal? BetragFW;
			public bool IstHaben, IstErsteBOP;
			public short Ursprung;
		}

		/// <summary>Offener Posten (Rechnung) eines Debitors</summary>
		class OffenerPosten : IAlibabaOP
		{
			public OffenerPosten(string opNr, int pkNr, DateTime datum, decimal betrag) { OPNr = opNr; PKNr = pkNr; Datum = datum; BetragFaktura = betrag; }
			public string AdressId => string.Empty;
			public string BankId => string.Empty;
			public string BankKto => string.Empty;
			public string BankNr => string.Empty;
			public decimal BetragFaktura { get; }
			public decimal Saldo => BetragFaktura;
			public decimal SaldoFW => BetragFaktura;
			public decimal BetragFakturaFW => BetragFaktura;
			public DateTime Datum { get; }
			public DateTime FibuDatum => Datum;
			public DateTime Faellig => Datum.AddDays(30);
			public bool IstKredi => false;
			public string OPNr { get; }
			public int PKNr { get; }
			public string Referenz => string.Empty;
			public string SteuerID => string.Empty;
			public string Text => "Rechnung " + OPNr;
			public decimal Vortrag => 0;
			public decimal VortragFW => 0;
			public short Zahlungsart => 0;
			public string ZbID => "30N";
			public short MahnStufe => 0;
			public short LoadByOPNr(string opNr) => throw new NotSupportedException();
		}

		/// <summary>Das Buchungs-Objekt des Servers: LoadByBelegNr setzt es auf eine Zeile</summary>
		class Buchung : IAlibabaBuchung
		{
			readonly List<Zeile> zeilen;
			Zeile z;
			public Buchung(List<Zeile> zeilen, Zeile start) { this.zeilen = zeilen; z = start; }
			public int BelegNr => z.BelegNr;
			public short BelegIndex => z.BelegIndex;
			public decimal Betrag => z.Betrag;
			public decimal BetragSteuer => z.BetragSteuer;
			public decimal BetragFW => z.BetragFW ?? z.Betrag;
			public string Code => string.Empty;
			public DateTime Datum => z.Datum;
			public char Gruppe => '\0';
			public bool IstHaben => z.IstHaben;
			public string KontoNr => z.KontoNr;
			public string GKontoNr => z.GKontoNr;
			public short KstIndex => 0;
			public string OPNr => z.OPNr;
			public int TypTrans => 0;
			public int PKNr => 0;
			public string SteuerID => z.SteuerID;
			public short SteuerIndex => 0;
			public string Text => z.Text;
			public short Typ => 0;
			public bool IstErsteBOP => z.IstErsteBOP;
			public short Ursprung => z.Ursprung;
			public string LastUserChanged => "TopUser";
			public short LoadByBelegNr(int nr, short index)
			{
				Zeile gefunden = zeilen.FirstOrDefault(x => x.BelegNr == nr && x.BelegIndex == index);
				if (gefunden == null)
					return 1;
				z = gefunden;
				return 0;
			}
		}

		/// <summary>
		/// Sesam-Mandant mit einem Kontenplan (Bilanz: Gruppe Aktiven mit Kasse und Debitoren; Erfolgsrechnung: Ertrag), einer
		/// Adresse und den Debitoren; die Anmeldung als Debi liefert die Personenkonten der Debitoren.
		/// </summary>
		class SesamMandant : IAlibabaMandant
		{
			readonly Dictionary<int, Knoten> knoten = new Dictionary<int, Knoten>();
			readonly Dictionary<string, Konto> kontos = new Dictionary<string, Konto>();
			readonly List<IAlibabaAdresse> adressen = new List<IAlibabaAdresse> { new Adresse("A1", "Muster AG") };
			readonly List<IAlibabaPK> debitoren;
			readonly List<Zeile> buchungen = new List<Zeile>();
			readonly List<IAlibabaOP> ops = new List<IAlibabaOP>();
			AccessType zugriff;

			/// <summary>
			/// Der letzte Beleg bucht den offenen Posten (Zeile auf den Debitoren 1100, aus den Debitoren): als erste Buchung die
			/// Rechnung, sonst eine Zahlung; die erste Buchung legt den offenen Posten an.
			/// </summary>
			public SesamMandant MitOp(string opNr, int pkNr, bool ersteBuchung)
			{
				int belegNr = buchungen.Last().BelegNr;
				Zeile zeile = buchungen.Single(z => z.BelegNr == belegNr && z.KontoNr == praefix + "1100");
				zeile.OPNr = opNr;
				zeile.Ursprung = 1;
				zeile.IstErsteBOP = ersteBuchung;
				if (ersteBuchung)
					ops.Add(new OffenerPosten(opNr, pkNr, zeile.Datum, zeile.Betrag));
				return this;
			}

			/// <summary>Bucht einen Beleg mit einer Soll- und einer Habenzeile (Konten ohne das Präfix des Mandanten)</summary>
			public SesamMandant Buche(int belegNr, DateTime datum, string soll, string haben, decimal betrag, string text, string steuerID = "",
				decimal? betragFW = null, decimal betragSteuer = 0)
			{
				buchungen.Add(new Zeile { BelegNr = belegNr, BelegIndex = 0, Datum = datum, KontoNr = praefix + soll, GKontoNr = praefix + haben,
					Betrag = betrag, Text = text, SteuerID = steuerID, BetragFW = betragFW, BetragSteuer = betragSteuer });
				buchungen.Add(new Zeile { BelegNr = belegNr, BelegIndex = 1, Datum = datum, KontoNr = praefix + haben, GKontoNr = praefix + soll,
					Betrag = betrag, Text = text, SteuerID = steuerID, IstHaben = true, BetragFW = betragFW, BetragSteuer = betragSteuer });
				return this;
			}

			/// <summary>Je ein Element eines Typs ohne Parser (wie Sesam-Typ 1) nach der Kasse und nach den Debitoren</summary>
			public SesamMandant MitElementen(short typ)
			{
				Add(new Knoten { KeyNr = 7, Typ = typ, KeyId = praefix + "X", KeyBruder = 4 });
				Add(new Knoten { KeyNr = 8, Typ = typ, KeyId = praefix + "Y" });
				knoten[3].KeyBruder = 7;
				knoten[4].KeyBruder = 8;
				return this;
			}

			readonly string praefix;

			public SesamMandant(string praefix, params IAlibabaPK[] debitoren)
			{
				this.praefix = praefix;
				this.debitoren = debitoren.ToList();
				// Barzahlung über die Kasse
				foreach (Debitor pk in this.debitoren.OfType<Debitor>())
					pk.KontoNr = praefix + "1000";
				Add(new Knoten { KeyNr = 1, WurzelTyp = 1, Bezeichnung = "Bilanz", KeySohn = 2 });
				Add(new Knoten { KeyNr = 2, Typ = 0, KeyId = praefix + "G1", Bezeichnung = "Aktiven", KeySohn = 3 });
				Add(new Knoten { KeyNr = 3, Typ = 3, KeyId = praefix + "1000", KeyBruder = 4 });
				Add(new Knoten { KeyNr = 4, Typ = 3, KeyId = praefix + "1100" });
				Add(new Knoten { KeyNr = 5, WurzelTyp = 2, Bezeichnung = "Erfolgsrechnung", KeySohn = 6 });
				Add(new Knoten { KeyNr = 6, Typ = 3, KeyId = praefix + "3000" });
				kontos[praefix + "1000"] = new Konto(praefix + "1000", "Kasse", 0);
				kontos[praefix + "1100"] = new Konto(praefix + "1100", "Debitoren", 0);
				kontos[praefix + "3000"] = new Konto(praefix + "3000", "Ertrag", 3);
			}

			void Add(Knoten k) => knoten[k.KeyNr] = k;

			public Guid ID => Guid.Empty;
			public string ObjectName => "Mandant";
			public object Obj => this;
			public object GetProperty(string property) => throw new NotSupportedException();
			public object SetProperty(string property, object value) => throw new NotSupportedException();
			public object InvokeMethod(string method, object[] args) => throw new NotSupportedException();
			public void SetProxy(IAlibabaProxy proxy) { }

			public string Passwort => string.Empty;
			public string Name => "Sesam Test AG";
			public string ZipAndCity => "8001 Zürich";
			public string Street => "Bahnhofstrasse";
			public string Number => "1";
			// das Jahr nach dem des neuen Mandanten (der Server nimmt nur ein anschliessendes Geschäftsjahr an)
			public DateTime DatumAnfang => new DateTime(DateTime.Today.Year + 1, 1, 1);
			public DateTime DatumEnde => new DateTime(DateTime.Today.Year + 1, 12, 31);
			public string Currency => "CHF";
			public string ResultAccountCode => string.Empty;
			public void Login(string path, AccessType accessType, string password) { zugriff = accessType; Opened = true; }
			public void Logout() { Opened = false; }
			public bool Opened { get; private set; }
			public int LetzteBlgNrLesen(string numRangeCode) => 0;

			public IEnumerable<IAlibabaWaehrung> GetWaehrungs() => Enumerable.Empty<IAlibabaWaehrung>();
			public IEnumerable<IAlibabaNummernkreis> GetNummernkreises() => Enumerable.Empty<IAlibabaNummernkreis>();
			public IEnumerable<IAlibabaBankstamm> GetBankstamms() => Enumerable.Empty<IAlibabaBankstamm>();
			public IEnumerable<IAlibabaBank> GetBanks() => Enumerable.Empty<IAlibabaBank>();
			public IEnumerable<IAlibabaCoa> GetCoas() => new IAlibabaCoa[] { new Kontenplan() };
			public IEnumerable<IAlibabaStruktur> GetStrukturs(int coaId) =>
				knoten.Values.Where(k => k.WurzelTyp != 0).Select(k => (IAlibabaStruktur)new Struktur(knoten, k)).ToList();
			public IAlibabaStruktur GetStruktur() => new Struktur(knoten);
			public IEnumerable<IAlibabaZahlbed> GetZahlbeds() => new IAlibabaZahlbed[] { new Zahlbed() };
			public IEnumerable<IAlibabaBuchung> GetBuchungs() =>
				zugriff == AccessType.Fibu ? buchungen.Select(z => (IAlibabaBuchung)new Buchung(buchungen, z)).ToList() : new List<IAlibabaBuchung>();
			public IEnumerable<IAlibabaPK> GetPKs() => debitoren.Where(pk => zugriff == (pk.IstKredi ? AccessType.Kredi : AccessType.Debi)).ToList();
			public IEnumerable<IAlibabaAdresse> GetAdresses() => adressen;
			public IAlibabaBuchung GetBuchung(int belegNr, short belegIndex)
			{
				Zeile z = buchungen.FirstOrDefault(x => x.BelegNr == belegNr && x.BelegIndex == belegIndex);
				return z == null ? null : new Buchung(buchungen, z);
			}
			public IEnumerable<IAlibabaSteuer> GetSteuers() => Enumerable.Empty<IAlibabaSteuer>();
			public IAlibabaKonto GetKonto(string kontoNr) => kontos.TryGetValue(kontoNr, out Konto konto) ? konto : null;
			public IEnumerable<IAlibabaOP> GetOPs() => zugriff == AccessType.Debi ? ops : new List<IAlibabaOP>();
			public IEnumerable<IAlibabaBudget> GetBudgets() => Enumerable.Empty<IAlibabaBudget>();
		}

		#endregion

		/// <summary>Quelle wie SageMigrator sie baut (Vorgaben des Vorlage-Mandanten, leere MWST-Umwandlungstabelle)</summary>
		static SesamSource Source(TzClient client, Func<IAlibabaMandant> mandant, Guid templateClientGuid = default(Guid))
		{
			var provider = new TemplateModelProvider(client, templateClientGuid);
			var dialogs = new Dialogs();
			var vatPeriods = new ParsingVatPeriodFactory(provider, () => new VatConversionTableSource(string.Empty), dialogs);
			return new SesamSource(mandant, "sesam", provider, vatPeriods, dialogs);
		}

		/// <summary>Ein eigener Mandant für die Migration (Code je Test neu), am Server der offene</summary>
		static void OpenNewClient(TzClient client, string code)
		{
			Guid guid;
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_CLIENT_NEW))
			{
				var row = new TzDataRow(TzTable.Client);
				row[TzClientFilter.name].Value = "Sesam " + code;
				row[TzClientFilter.code].Value = code;
				query.DS.Tables.Add(row.ExportToDataTable());
				using (TzQuery answer = client.ProcessQuery(query))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					guid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
				}
			}
			Assert.Equal(TzCommandError.OK, client.LoadClients());
			Assert.Equal(TzCommandError.OK, client.SetGlobalClient(client.Clients.Single(c => c.GUID == guid)));
		}

		/// <summary>Konten des Mandanten mit ihrem Element im Kontenplan (Nummer und Name stehen im Element)</summary>
		const string accounts = "SELECT COUNT(*) FROM [Account] a JOIN [COATreeView] t ON t.[coaTreeViewID] = a.[coaTreeViewFID] " +
			"JOIN [COA] o ON o.[coaID] = t.[coaFID] JOIN [Client] c ON c.[clientID] = o.[clientFID] ";

		object Scalar(string sql, string clientName, string value)
		{
			using (var db = fixture.OpenDatabase())
				return SqlStandInFixture.Exec(db, sql, null,
					new System.Data.SqlClient.SqlParameter("@c", clientName), new System.Data.SqlClient.SqlParameter("@v", value));
		}

		/// <summary>
		/// Kontenplan, Kontobereiche und Geschäftsjahr kommen in den Mandanten, die Adresse des Debitors als Partei (der
		/// TzPartyManager des Server-Imports).
		/// </summary>
		[Fact]
		public void TheChartOfAccountsOfASesamClientLandsInTheTargetClient()
		{
			string code = "S" + Guid.NewGuid().ToString("N").Substring(0, 6);
			var log = new Log();
			var progress = new Progress();
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				// Vorgaben (Banken, Zahlungsbedingungen, MWST-Perioden) aus dem Mandanten der Testsammlung wie "Vorgaben kopieren von"
				Guid template = client.Clients.Single(c => c.Name == TzServerFixture.ClientName).GUID;
				OpenNewClient(client, code);
				using (SesamSource source = Source(client, () => new SesamMandant(code, new Debitor(1, "A1")), template))
				{
					var importer = new Importer(client, log, progress, Guid.Empty, false, string.Empty, "sesam");
					new Migrator(log).Migrate(source, new ImportTarget(client, importer, "sesam", new MappingSettings(false)), CancellationToken.None);
				}
				client.Disconnect();
			}

			Assert.Empty(log.Errors);
			Assert.Equal(100, progress.Value);
			string clientName = "Sesam " + code;
			Assert.Equal(3, Convert.ToInt32(Scalar(accounts + "WHERE c.[name] = @c AND t.[code] LIKE @v", clientName, code + "%")));
			Assert.Equal("Kasse", Convert.ToString(Scalar(accounts.Replace("COUNT(*)", "t.[name]") + "WHERE c.[name] = @c AND t.[code] = @v",
				clientName, code + "1000")).Trim());
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Party] p JOIN [Client] c ON c.[clientID] = p.[clientFID] " +
				"WHERE c.[name] = @c AND p.[name] = @v", clientName, "Muster AG")));
		}

		/// <summary>
		/// Elemente der Kontenstruktur eines Typs ohne Parser werden (mit Warnung) ausgelassen; die Konten nach ihnen kommen
		/// trotzdem in den Mandanten.
		/// </summary>
		[Fact]
		public void StructureElementsOfAnUnsupportedTypeAreLeftOutAndTheAccountsAfterThemStay()
		{
			string code = "U" + Guid.NewGuid().ToString("N").Substring(0, 6);
			var log = new Log();
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				Guid template = client.Clients.Single(c => c.Name == TzServerFixture.ClientName).GUID;
				OpenNewClient(client, code);
				using (SesamSource source = Source(client, () => new SesamMandant(code, new Debitor(1, "A1")).MitElementen(1), template))
				{
					var importer = new Importer(client, log, new Progress(), Guid.Empty, false, string.Empty, "sesam");
					new Migrator(log).Migrate(source, new ImportTarget(client, importer, "sesam", new MappingSettings(false)), CancellationToken.None);
				}
				client.Disconnect();
			}

			Assert.Empty(log.Errors);
			Assert.Equal(3, Convert.ToInt32(Scalar(accounts + "WHERE c.[name] = @c AND t.[code] LIKE @v", "Sesam " + code, code + "%")));
		}

		/// <summary>
		/// Die Vorgabe des Assistenten: die Migration legt einen neuen Mandanten an (ClientDataSetMapper: Name, Kurzzeichen und
		/// Adresse des Sesam-Mandanten, seine Vorgaben mit der Leitwährung) mit dem Kontenplan.
		/// </summary>
		[Fact]
		public void ASesamClientBecomesANewClient()
		{
			string code = "N" + Guid.NewGuid().ToString("N").Substring(0, 6);
			var log = new Log();
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				Guid template = client.Clients.Single(c => c.Name == TzServerFixture.ClientName).GUID;
				using (SesamSource source = Source(client, () => new SesamMandant(code, new Debitor(1, "A1")), template))
				{
					var importer = new Importer(client, log, new Progress(), template, true, string.Empty, "sesam");
					new Migrator(log).Migrate(source, new ImportTarget(client, importer, "sesam", new MappingSettings(false)), CancellationToken.None);
				}
				Assert.Empty(log.Errors);
				Assert.Contains(client.Clients, c => c.Name == "Sesam Test AG");
				client.Disconnect();
			}

			Assert.Equal("8001", Convert.ToString(Scalar("SELECT c.[zip] FROM [Client] c WHERE c.[name] = @c AND @v = ''", "Sesam Test AG", string.Empty)).Trim());
			Assert.Equal("CHF", Convert.ToString(Scalar("SELECT y.[isoCode] FROM [IsDefault] d JOIN [Client] c ON c.[clientID] = d.[clientFID] " +
				"JOIN [Currency] y ON y.[currencyID] = d.[defCurrencyFID] WHERE c.[name] = @c AND @v = ''", "Sesam Test AG", string.Empty)).Trim());
			Assert.Equal(3, Convert.ToInt32(Scalar(accounts + "WHERE c.[name] = @c AND t.[code] LIKE @v", "Sesam Test AG", code + "%")));
		}

		/// <summary>
		/// Die erste Frage des Assistenten (FormMigration.PrepareToMigration, TzCommand.SQLINSTANCES): SQL-Instanzen und
		/// Datenablagen für einen neuen Mandanten; jede Datenablage liegt auf einer der genannten Instanzen.
		/// </summary>
		[Fact]
		public void TheWizardGetsTheSqlInstancesAndDataStoragesOfTheServer()
		{
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				using (TzQuery query = new TzQuery(TzCommand.SQLINSTANCES))
				using (TzQuery answer = client.ProcessQuery(query))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					var instances = answer.DS.Tables["Instance"].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["name"]).ToList();
					Assert.NotEmpty(instances);
					Assert.NotEmpty(answer.DS.Tables["DB"].Rows);
					foreach (System.Data.DataRow db in answer.DS.Tables["DB"].Rows)
						Assert.Contains((string)db["instance"], instances);
				}
				client.Disconnect();
			}
		}

		/// <summary>
		/// Vorgaben des Vorlage-Mandanten ("Vorgaben kopieren von"), die die Parser der Sage-Migration ergänzen: MWST-Perioden
		/// (mit Sätzen und Gruppen, auch ohne), Zahlungsbedingungen und Banken kommen vom Server nach der GUID des Mandanten.
		/// </summary>
		[Fact]
		public void TheDefaultsOfTheTemplateClientComeFromTheServer()
		{
			List<DateTime> periods;
			int payTerms, banks;
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				var provider = new TemplateModelProvider(client, client.Clients.Single(c => c.Name == TzServerFixture.ClientName).GUID);
				periods = provider.GetVatPeriods().Select(p => p.DateFrom).ToList();
				payTerms = provider.GetPayTerms().Count();
				banks = provider.GetBanks().Count();
				client.Disconnect();
			}

			var dates = new List<DateTime>();
			using (var db = fixture.OpenDatabase())
			using (var cmd = new System.Data.SqlClient.SqlCommand("SELECT p.[dateFrom] FROM [VATPeriod] p JOIN [Client] c ON c.[clientID] = p.[clientFID] " +
				"WHERE c.[name] = @c ORDER BY p.[dateFrom]", db))
			{
				cmd.Parameters.AddWithValue("@c", TzServerFixture.ClientName);
				using (var reader = cmd.ExecuteReader())
					while (reader.Read())
						dates.Add(reader.GetDateTime(0).Date);
			}
			Assert.NotEmpty(periods);
			Assert.Equal(dates, periods.Select(d => d.Date));
			Assert.Equal(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [PayTerm] t JOIN [Client] c ON c.[clientID] = t.[clientFID] WHERE c.[name] = @c AND @v = ''",
				TzServerFixture.ClientName, string.Empty)), payTerms);
			Assert.Equal(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Bank] b JOIN [Client] c ON c.[clientID] = b.[clientFID] WHERE c.[name] = @c AND @v = ''",
				TzServerFixture.ClientName, string.Empty)), banks);
		}

		/// <summary>Belege und Buchungen des migrierten Geschäftsjahrs, wie der Server sie liest (CMD_TRANSACTIONS_LOAD)</summary>
		static System.Data.DataSet LoadTransactions(TzClient client, string clientName, int year)
		{
			var target = client.Clients.Single(c => c.Name == clientName);
			Assert.Equal(TzCommandError.OK, client.LoadFiscalYears(target));
			Assert.Equal(TzCommandError.OK, client.SetGlobalFiscalYear(target.FiscalYears.Single(f => f.DateFrom.Year == year)));
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_TRANSACTIONS_LOAD))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				return answer.DS.Copy();
			}
		}

		/// <summary>Parteien in der Rolle mit ihrer Debitoren- bzw. Kreditorenzeile, Zahlungswegen und Personen, wie der Server sie liest</summary>
		static System.Data.DataSet PartyDetail(TzClient client, TzPersonRole role)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_PARTY_GET_DETAIL))
			{
				var settings = query.DS.Tables.Add("Settings");
				foreach (string name in new[] { "withDebtorCreditor", "withPayMethods", "withPerson" })
					settings.Columns.Add(name, typeof(bool));
				settings.Columns.Add("personRoleFID", typeof(int));
				settings.Rows.Add(true, true, true, (int)role);
				using (TzQuery answer = client.ProcessQuery(query))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					return answer.DS.Copy();
				}
			}
		}

		/// <summary>Konto, Soll/Haben und Betrag jeder Buchung eines Belegs (Kontonummer aus dem Kontenplan des Mandanten)</summary>
		static string[] Postings(System.Data.DataSet ds, int docNum) =>
			ds.Tables["Posting"].Rows.Cast<System.Data.DataRow>().Where(r => (int)r["docNum"] == docNum)
				.OrderBy(r => (int)r["postingIndex"])
				.Select(r => string.Format("{0} {1} {2:0.00} {3}", ((string)r["accountCode"]).Trim(), (bool)r["isDebit"] ? "S" : "H",
					(decimal)r["amount"], ((string)r["text"]).Trim())).ToArray();

		/// <summary>
		/// Die Buchungen des Sesam-Mandanten (TransactionParser) kommen über den Import des Servers als Belege mit ihren
		/// Nummern und Buchungen in das Geschäftsjahr des Mandanten, die Personenkonten als Debitor und Kreditor der Partei
		/// mit Zahlungsweg und Person (TzDebtorManager, TzCreditorManager, TzPayMethodManager, TzPersonManager); der Server
		/// liest sie zurück.
		/// </summary>
		[Fact]
		public void TheTransactionsOfASesamClientLandInTheTargetClient()
		{
			string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 6);
			int year = DateTime.Today.Year + 1;
			var log = new Log();
			System.Data.DataSet ds, debtors, creditors;
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				Guid template = client.Clients.Single(c => c.Name == TzServerFixture.ClientName).GUID;
				OpenNewClient(client, code);
				using (SesamSource source = Source(client, () => new SesamMandant(code, new Debitor(1, "A1"), new Debitor(2, "A1", true))
					.Buche(7, new DateTime(year, 2, 3), "1000", "3000", 120.50m, "Barverkauf")
					.Buche(8, new DateTime(year, 3, 4), "1100", "1000", 40m, "Einzahlung"), template))
				{
					var importer = new Importer(client, log, new Progress(), Guid.Empty, false, string.Empty, "sesam");
					new Migrator(log).Migrate(source, new ImportTarget(client, importer, "sesam", new MappingSettings(false)), CancellationToken.None);
				}
				Assert.Empty(log.Errors);
				Assert.Empty(log.Warnings);
				ds = LoadTransactions(client, "Sesam " + code, year);
				debtors = PartyDetail(client, TzPersonRole.Debtor);
				creditors = PartyDetail(client, TzPersonRole.Creditor);
				client.Disconnect();
			}

			// eine Adresse, ein Debitor und ein Kreditor: eine Partei in beiden Rollen
			foreach (var (party, role, table, freeCode) in new[] { (debtors, TzPersonRole.Debtor, "Debtor", "D1"), (creditors, TzPersonRole.Creditor, "Creditor", "K2") })
			{
				var row = party.Tables["Party"].Rows.Cast<System.Data.DataRow>().Single();
				Assert.Equal("Muster AG", ((string)row["name"]).Trim());
				Assert.Equal(freeCode, ((string)party.Tables[table].Rows.Cast<System.Data.DataRow>().Single()["freeCode"]).Trim());
				Assert.Equal((int)TzPaymentType.Cash, (int)party.Tables["PayMethod"].Rows.Cast<System.Data.DataRow>().Single()["payTypeFID"]);
				Assert.Contains(party.Tables["Person"].Rows.Cast<System.Data.DataRow>(), p => (int)p["personRoleFID"] == (int)role);
			}
			Assert.Equal(5000m, debtors.Tables["Debtor"].Rows[0]["creditLine"]);

			Assert.Equal(new[] { 7, 8 }, ds.Tables["Transaction"].Rows.Cast<System.Data.DataRow>().Select(r => (int)r["docNum"]).OrderBy(n => n));
			Assert.Equal(new[] { code + "1000 S 120.50 Barverkauf", code + "3000 H 120.50 Barverkauf" }, Postings(ds, 7));
			Assert.Equal(new[] { code + "1100 S 40.00 Einzahlung", code + "1000 H 40.00 Einzahlung" }, Postings(ds, 8));
			Assert.Equal(new DateTime(year, 3, 4), ds.Tables["Transaction"].Rows.Cast<System.Data.DataRow>().Single(r => (int)r["docNum"] == 8)["docDate"]);
		}

		/// <summary>
		/// Eine Buchung mit einem Steuercode, den der Sesam-Mandant nicht führt: der VatParser meldet den Code im Protokoll, der
		/// TransactionParser übernimmt die Buchung ohne MWST (vorher brach die Migration an der fehlenden Steuer ab).
		/// </summary>
		[Fact]
		public void ABookingWithATaxCodeSesamDoesNotHaveIsReportedAndTakenWithoutVat()
		{
			var log = new Log();
			ModelData model;
			using (SesamSource source = Source(null, () => new SesamMandant("V")
				.Buche(1, new DateTime(2026, 5, 6), "1000", "3000", 80m, "Verkauf", "U77")))
				model = source.GetModelData(log, CancellationToken.None);

			Assert.Empty(log.Errors);
			// je Zeile des Belegs eine Meldung des VatParsers (ID_SAGE_VAT_CODE_NOT_FOUND)
			Assert.Equal(2, log.Warnings.Count);
			var transaction = model.Transactions.Single();
			Assert.Equal(1, transaction.DocNum);
			Assert.Equal(new[] { "V1000", "V3000" }, transaction.Postings.Select(p => p.Account.Code));
			Assert.All(transaction.Postings, p => Assert.Null(p.Vat));
		}

		/// <summary>
		/// Eine Buchung in Fremdwährung (200.00 zum Kurs 2 für 100.00) mit 16.20 MWST: ihre MWST in Fremdwährung ist der Anteil
		/// der MWST zum Kurs der Buchung, nicht der ganze Fremdwährungsbetrag.
		/// </summary>
		[Fact]
		public void TheForeignCurrencyVatOfABookingIsItsVatAtTheRateOfTheBooking()
		{
			var log = new Log();
			ModelData model;
			using (SesamSource source = Source(null, () => new SesamMandant("W")
				.Buche(1, new DateTime(2026, 5, 6), "1000", "3000", 200m, "Verkauf EUR", betragFW: 100m, betragSteuer: 16.20m)))
				model = source.GetModelData(log, CancellationToken.None);

			Assert.Empty(log.Errors);
			Assert.All(model.Transactions.Single().Postings, p => Assert.Equal(8.10m, p.VatFcAmount));
		}

		/// <summary>
		/// Ein offener Posten eines Debitors: die erste Buchung darauf ist der Beleg der Rechnung, eine weitere eine Zahlung
		/// (PaymentParser) der Partei über das Gegenkonto, hier die Kasse.
		/// </summary>
		[Fact]
		public void TheFirstBookingOfAnOpenItemIsItsInvoiceAndALaterOneAPayment()
		{
			var log = new Log();
			ModelData model;
			using (SesamSource source = Source(null, () => new SesamMandant("P", new Debitor(1, "A1"))
				.Buche(10, new DateTime(2026, 4, 1), "1100", "3000", 200m, "Rechnung R100").MitOp("R100", 1, true)
				.Buche(11, new DateTime(2026, 4, 20), "1000", "1100", 200m, "Zahlung R100").MitOp("R100", 1, false)))
				model = source.GetModelData(log, CancellationToken.None);

			Assert.Empty(log.Errors);
			var invoice = model.Invoices.Single();
			Assert.Equal(10, invoice.Transaction.DocNum);
			Assert.Equal((int)TzTransactionType.Invoice, invoice.Transaction.TransactionType);
			Assert.Equal((int)TzTransactionType.Payment, model.Transactions.Single(t => t.DocNum == 11).TransactionType);
			var payment = model.Payments.Single();
			Assert.Equal(11, payment.Transaction.DocNum);
			Assert.Equal(200m, payment.Amount);
			Assert.Equal("P1000", payment.Account.Code);
			Assert.Same(invoice.Party, payment.Party);
			Assert.Equal((int)TzPersonRole.Debtor, payment.PersonRole);
		}

		/// <summary>
		/// Die Seite "MWST-Umwandlung" des Assistenten (VatConversionGrid): auch der erste Steuersatz der Vorlage ist eine
		/// Zuordnung, nicht nur die folgenden.
		/// </summary>
		[Fact]
		public void TheFirstTemplateVatIsTakenAsMappingLikeTheOthers()
		{
			using (VatConversionGrid grid = new VatConversionGrid())
			{
				Vat normal = new Vat("N81", "Normalsatz", false);
				grid.FillData(new[] { "1", "2" }, new[] { new Obbenix.Core.Migration.Model.Vats.TemplateVatRate(8.1m, 8.1m, false, normal, "2200"),
					new Obbenix.Core.Migration.Model.Vats.TemplateVatRate(2.6m, 2.6m, false, new Vat("R26", "Reduziert", false), "2200") }, valid => { });
				grid.Rows[0]["code"].Value = "N81";
				grid.Rows[1]["code"].Value = "R26";
				var mapping = grid.GetMappingResult();
				Assert.Same(normal, mapping["1"]);
				Assert.Equal("R26", mapping["2"].Code);
			}
		}

		[Fact]
		public void ADebtorWhoseAddressSesamDoesNotHaveIsReportedAndLeftOut()
		{
			var log = new Log();
			ModelData model;
			using (SesamSource source = Source(null, () => new SesamMandant("X", new Debitor(1, "A1"), new Debitor(2, "A9"))))
				model = source.GetModelData(log, CancellationToken.None);

			Assert.Single(log.Errors);
			Assert.Single(model.Parties);
			Assert.NotNull(model.Parties.Single().Debtor);
		}

		[Fact]
		public void WithoutTheSesamServerTheMigrationEndsWithAnErrorInItsLog()
		{
			string folder = Path.Combine(Path.GetTempPath(), "obbenix-sesam-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Sfbini.dat"), string.Empty);
			var log = new Log();
			try
			{
				using (TzClient client = ImportIntoClientTests.Login(fixture))
				{
					var migrator = new SageMigrator(client, log, new Progress(), new Dialogs(), new Dialogs());
					migrator.Migrate(new[] { folder }, Path.Combine(folder, "vat.txt"), string.Empty, false, Guid.Empty,
						Path.Combine(folder, "sage.log"), new MappingSettings(false), CancellationToken.None).Wait();
					client.Disconnect();
				}
			}
			finally
			{
				Directory.Delete(folder, true);
			}

			Assert.Single(log.Errors);
			Assert.Equal(Path.Combine(folder, "sage.log"), log.SavedTo);
		}
	}
}
