using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EasyNetQ;
using IxtaVik;
using IxteRio.Messaging.Obbenix;
using JalraRex;
using Microsoft.Extensions.DependencyInjection;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.BizBus
{
	/// <summary>
	/// Broker für alle Tests der Klasse; der Server der Tests ist bei BizBus registriert (BizBus-Einstellungen der Instanz
	/// mit diesem Broker) und startet seinen Empfänger beim Start selbst. Die Tests senden über einen eigenen EasyNetQ-Bus
	/// und lesen die Antworten aus den Warteschlangen der Antworttypen.
	/// </summary>
	public sealed class BizBusFixture : IDisposable
	{
		public readonly RabbitBroker Broker = new RabbitBroker();
		readonly ServiceProvider provider;
		public readonly IBus Bus;
		readonly BlockingCollection<object> answers = new BlockingCollection<object>();

		public BizBusFixture()
		{
			TzServer.Settings.Current.BizBusSettings = new BizBusSettings { Enabled = true, rabbitMqHost = "127.0.0.1", rabbitMqPort = Broker.Port, rabbitMqUserName = "guest", rabbitMqPassword = "guest" };
			// wie beim Start des Servers (TzServer.Start) und nach der Registrierung (bllBizBusRegister)
			TzServer.Instance.StartBizBus();
			var services = new ServiceCollection();
			services.AddEasyNetQ($"host=127.0.0.1:{Broker.Port};username=guest;password=guest");
			provider = services.BuildServiceProvider();
			Bus = provider.GetRequiredService<IBus>();
			Receive<ConfirmationMsg>();
			Receive<TenantQueryResultMsg>();
			Receive<CustomerQueryResultMsg>();
			Receive<InvoiceQueryResultMsg>();
			Receive<InvoicePaymentsQueryResultMsg>();
			Receive<PaymentQueryResultMsg>();
		}

		void Receive<T>()
		{
			Bus.SendReceive.ReceiveAsync<T>(typeof(T).Name, m => { answers.Add(m); return Task.CompletedTask; }, CancellationToken.None).GetAwaiter().GetResult();
		}

		/// <summary>Sendet eine Nachricht in die Warteschlange ihres Typs und wartet auf die Antwort zu ihr.</summary>
		public IxteRioMessageBase Ask<T>(T message) where T : IxteRioMessageBase
		{
			message.MessageId = Guid.NewGuid().ToString();
			Bus.SendReceive.SendAsync(typeof(T).Name, message, CancellationToken.None).GetAwaiter().GetResult();
			var until = DateTime.Now.AddSeconds(60);
			while (answers.TryTake(out object answer, until - DateTime.Now > TimeSpan.Zero ? until - DateTime.Now : TimeSpan.Zero))
			{
				string original = (string)answer.GetType().GetProperty("OriginalMessageId").GetValue(answer);
				if (original == message.MessageId)
					return (IxteRioMessageBase)answer;
			}
			throw new TimeoutException("no answer to " + typeof(T).Name);
		}

		public void Dispose()
		{
			// wie die Abmeldung (bllBizBusUnregister)
			TzServer.Settings.Current.BizBusSettings = new BizBusSettings();
			TzServer.Instance.StopBizBus();
			provider.DisposeAsync().AsTask().Wait();
			Broker.Dispose();
		}
	}

	/// <summary>BizBus-Nachrichten über RabbitMQ an einen im Test gestarteten TzServer.</summary>
	[Collection(TzServerCollection.Name)]
	public class BizBusTests : IClassFixture<BizBusFixture>
	{
		readonly TzServerFixture server;
		readonly BizBusFixture bus;

		public BizBusTests(TzServerFixture server, BizBusFixture bus)
		{
			this.server = server;
			this.bus = bus;
		}

		[Fact]
		public void TenantQueryReturnsTheClientsOfTheServer()
		{
			var answer = bus.Ask(new TenantQueryMsg { QueryMsg = new TenantQueryMsgDto() });

			var result = Assert.IsType<TenantQueryResultMsg>(answer);
			Assert.Contains(result.TenantResults, t => t.Name == TzServerFixture.ClientName && Guid.TryParse(t.TenantGuid, out _));
		}

		// Der Zugang der Handler zum Server (ServiceNetClient) bleibt derselbe Client, solange er läuft; schliesst der Server
		// ihn (wie beim Anhalten alle seine Clients), arbeitet er mit einem neuen Client des laufenden Servers.
		[Fact]
		public void ServiceNetClientKeepsItsClientUntilTheServerClosesIt()
		{
			Tenant();
			INetClient first = ServiceNetClient.netClient;
			Tenant();
			Assert.Same(first, ServiceNetClient.netClient);

			first.Close();
			Tenant();
			Assert.NotSame(first, ServiceNetClient.netClient);
			Assert.Contains(ServiceNetClient.netClient, TzServer.Instance.GetAllClients());
		}

		[Fact]
		public void CustomerUpsertCreatesThePartyInTheTenantsDatabase()
		{
			var tenants = Assert.IsType<TenantQueryResultMsg>(bus.Ask(new TenantQueryMsg { QueryMsg = new TenantQueryMsgDto() }));
			string tenant = tenants.TenantResults.Single(t => t.Name == TzServerFixture.ClientName).TenantGuid;

			var answer = bus.Ask(new CustomerUpsertMsg
			{
				UpsertMsgDto = new CustomerUpsertMsgDto
				{
					TenantGuid = tenant,
					CustomerMsg = new CustomerMsgDto
					{
						CustomerNumber = "4711",
						Name = "Beispiel GmbH",
						CustomerCode = "BEISPIEL",
						Address = new AddressMsgDto { AdrInfo1 = "Bahnhofstrasse 1", ZipCode = "8001", City = "Zürich" },
						ContactPerson = new PersonMsgDto { FirstName = "Anna", LastName = "Muster" },
					},
				}
			});

			var confirmation = Assert.IsType<ConfirmationMsg>(answer);
			Assert.True(confirmation.Success, confirmation.ErrorMessages == null ? null : string.Join("; ", confirmation.ErrorMessages));

			// die Partei steht in der Datenbank des Mandanten: gefunden über ihre Nummer (CMD_PARTY_FIND) mit dem Zugang des Dienstes
			var query = new DataSet();
			DataTableHelper.AddInitTable(query, tenant);
			query.Tables.Add("Party").Columns.Add("partyNum", typeof(int));
			query.Tables["Party"].Rows.Add(4711);
			DataSet found = ServiceNetClient.ProcessQueryAsync(TzCommand.CMD_PARTY_FIND, query).GetAwaiter().GetResult();
			DataRow party = Assert.Single(found.Tables["Party"].Rows.Cast<DataRow>());
			Assert.Equal("Beispiel GmbH", party["name"].ToString().Trim());
			Assert.Equal("Bahnhofstrasse 1", party["address1"].ToString().Trim());
			Assert.Equal("Zürich", party["city"].ToString().Trim());
			DataRow person = Assert.Single(found.Tables["PartyPerson"].Rows.Cast<DataRow>());
			Assert.Equal("Muster", person["lastName"].ToString().Trim());
		}

		[Fact]
		public void CustomerQueryReturnsTheUpsertedCustomerWithItsPayTerm()
		{
			string tenant = Tenant();
			PayTerm(tenant, "N30", 30);

			var confirmation = Assert.IsType<ConfirmationMsg>(bus.Ask(new CustomerUpsertMsg
			{
				UpsertMsgDto = new CustomerUpsertMsgDto
				{
					TenantGuid = tenant,
					CustomerMsg = new CustomerMsgDto
					{
						CustomerNumber = "4712",
						Name = "Kunde mit Karte AG",
						Address = new AddressMsgDto { AdrInfo1 = "Marktgasse 5", ZipCode = "3011", City = "Bern" },
						ContactPerson = new PersonMsgDto { FirstName = "Beat", LastName = "Keller" },
						PaymentTerm = new PaymentTermMsgDto { Code = "N30" },
						PayMethods = new[] { new PaymethodMsgDto { Name = "Postkonto", ObbenixPaymethodType = ObbenixPaymethodType.Manual } },
					},
				}
			}));
			Assert.True(confirmation.Success, confirmation.ErrorMessages == null ? null : string.Join("; ", confirmation.ErrorMessages));

			var answer = bus.Ask(new CustomerQueryMsg { QueryMsgDto = new CustomerQueryMsgDto { TenantGuid = tenant } });
			var result = Assert.IsType<CustomerQueryResultMsg>(answer);
			CustomerMsgDto customer = Assert.Single(result.CustomerResults, c => c.CustomerNumber == "4712");
			Assert.Equal("Kunde mit Karte AG", customer.Name);
			Assert.Equal(tenant, customer.TenantGuid);
			Assert.Equal("N30", customer.PaymentTerm.Code);
			Assert.Equal(30, customer.PaymentTerm.DueDays);
			PaymethodMsgDto payMethod = Assert.Single(customer.PayMethods);
			Assert.Equal("Postkonto", payMethod.Name);
			Assert.Equal(ObbenixPaymethodType.Manual, payMethod.ObbenixPaymethodType);
			Assert.Equal("Keller", customer.ContactPerson.LastName);
		}

		// ein Debitor, wie ihn die Parteimaske speichert (ohne Zahlungsbedingung), ohne Zahlungsweg und Kontaktperson
		[Fact]
		public void CustomerQueryReturnsADebtorWithoutPayTermPayMethodAndContactPerson()
		{
			int clientID;
			using (Connection c = server.Connect())
				TzChartOfAccountsTests.OpenNewClient(c, "BizBus Debitor AG", "BD", out clientID);
			using (var db = server.OpenDatabase())
			{
				object party = SqlStandInFixture.Exec(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({clientID}, 300, 'Kunde', 'Kunde ohne Kontakt AG'); SELECT SCOPE_IDENTITY()");
				SqlStandInFixture.Exec(db, $"INSERT INTO [Debtor] ([partyFID]) VALUES ({Convert.ToInt32(party)})");
			}

			var answer = bus.Ask(new CustomerQueryMsg { QueryMsgDto = new CustomerQueryMsgDto { TenantGuid = Tenant("BizBus Debitor AG") } });
			CustomerMsgDto customer = Assert.Single(Assert.IsType<CustomerQueryResultMsg>(answer).CustomerResults);
			Assert.Equal("Kunde ohne Kontakt AG", customer.Name);
			Assert.Null(customer.PaymentTerm);
			Assert.Empty(customer.PayMethods);
			Assert.Null(customer.ContactPerson);
		}

		[Fact]
		public void CustomerUpsertWithUnknownPayTermIsRefused()
		{
			var confirmation = Assert.IsType<ConfirmationMsg>(bus.Ask(new CustomerUpsertMsg
			{
				UpsertMsgDto = new CustomerUpsertMsgDto
				{
					TenantGuid = Tenant(),
					CustomerMsg = new CustomerMsgDto { CustomerNumber = "4713", Name = "Ohne Bedingung AG", PaymentTerm = new PaymentTermMsgDto { Code = "X99" } },
				}
			}));
			Assert.False(confirmation.Success);
			string error = Assert.Single(confirmation.ErrorMessages);
			Assert.Contains(TzLocalization.GetEnumText(TzCommandError.INVALID_INPUT_PARAMETR, false), error);
		}


		// Eine Rechnung über BizBus an einen Kunden (seine Nummer): der Server findet ihn und seinen Zahlungsweg und schreibt sie
		// wie CMD_INVOICE_SAVE; die Demo-Lizenz weist das Schreiben ab, die Bestätigung nennt den Grund.
		[Fact]
		public void InvoiceUpsertForACustomerIsRefusedByTheDemoLicence()
		{
			string tenant = Tenant();
			PayTerm(tenant, "N10", 10);
			var customer = Assert.IsType<ConfirmationMsg>(bus.Ask(new CustomerUpsertMsg
			{
				UpsertMsgDto = new CustomerUpsertMsgDto
				{
					TenantGuid = tenant,
					CustomerMsg = new CustomerMsgDto
					{
						CustomerNumber = "4720",
						Name = "Rechnung Kunde AG",
						Address = new AddressMsgDto { AdrInfo1 = "Seestrasse 9", ZipCode = "6000", City = "Luzern" },
						ContactPerson = new PersonMsgDto { FirstName = "Eva", LastName = "Frei" },
						PaymentTerm = new PaymentTermMsgDto { Code = "N10" },
						PayMethods = new[] { new PaymethodMsgDto { Name = "Postkonto", ObbenixPaymethodType = ObbenixPaymethodType.Manual } },
					},
				}
			}));
			Assert.True(customer.Success);

			var confirmation = Assert.IsType<ConfirmationMsg>(bus.Ask(new InvoiceUpsertMsg
			{
				UpsertMsgDto = new InvoiceUpsertMsgDto
				{
					TenantGuid = tenant,
					Invoice = new InvoiceMsgDto
					{
						InvoiceNumber = "R-1",
						CustomerNumber = "4720",
						InvoiceDate = new DateTimeOffset(2026, 3, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds(),
						InvoiceText = "Beratung März",
						InvoiceTotal = 108.1m,
						InvoicePositions = new[] { new InvoicePositionMsgDto { PostingAccountNumber = "3200", PostingText = "Beratung", AmountExVat = 100m, VatAmount = 8.1m } },
					},
				}
			}));
			Assert.False(confirmation.Success);
			Assert.Contains(TzLocalization.GetEnumText(TzCommandError.LICENSE_NO_LICENSE, false), Assert.Single(confirmation.ErrorMessages));
		}

		// Rechnung R-7 über 1000 und ihre Zahlung über 400 vom 8.3.2026 (InvoicePaymentApiTests, an der Lizenz vorbei): die Abfragen der
		// Rechnungen lesen sie mit der Rolle Debitor, die Demo-Lizenz verbirgt sie; die Zahlungen liest der Server ohne ihre Art, die Lizenz lässt sie
		[Fact]
		public void InvoiceQueriesAreHiddenByTheDemoLicenceAndThePaymentQueryAnswers()
		{
			var books = new InvoicePaymentApiTests(server).CreateBooks("BizBus Zahlung AG", "BZ");
			books.Manager.Dispose();
			string tenant = Tenant("BizBus Zahlung AG");
			long Day(int day) => new DateTimeOffset(2026, 3, day, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();

			var invoices = Assert.IsType<InvoiceQueryResultMsg>(bus.Ask(new InvoiceQueryMsg
			{
				QueryMsgDto = new InvoiceQueryMsgDto { TenantGuid = tenant, InvoicePeriodStartDate = Day(1), InvoicePeriodEndDate = Day(31) }
			}));
			Assert.Empty(invoices.InvoiceResults);
			var paid = Assert.IsType<InvoicePaymentsQueryResultMsg>(bus.Ask(new InvoicePaymentsQueryMsg
			{
				QueryMsgDto = new InvoicePaymentsQueryMsgDto { TenantGuid = tenant, InvoiceNumbers = new[] { "R-7" } }
			}));
			Assert.Empty(paid.InvoicePayments);

			PaymentMsgDto[] Payments(string invoiceNumber) => Assert.IsType<PaymentQueryResultMsg>(bus.Ask(new PaymentQueryMsg
			{
				QueryDto = new PaymentQueryMsgDto { TenantGuid = tenant, PaymentDateStart = Day(1), PaymentDateEnd = Day(31), InvoiceNumber = invoiceNumber }
			})).PaymentResults;
			PaymentMsgDto payment = Assert.Single(Payments(null));
			Assert.Equal("R-7", payment.InvoiceNumber);
			Assert.Equal(400m, payment.PayAmount);
			Assert.Equal("1020", payment.AccountCode);
			// mit einer Rechnungsnummer nur die Zahlungen dieser Rechnung, mit einer unbekannten keine
			Assert.Equal(400m, Assert.Single(Payments("R-7")).PayAmount);
			Assert.Empty(Payments("R-8"));
		}

		/// <summary>Die Zahlungsbedingung des Mandanten, auf die ein Kunde über ihren Code verweist (CMD_MD_PAYTERM_SAVE)</summary>
		static void PayTerm(string tenant, string code, int dueDays)
		{
			var payTerm = new TzDataRow(TzTable.PayTerm);
			payTerm[TzPayTermFilter.payTermID].Value = -1;
			payTerm[TzPayTermFilter.code].Value = code;
			payTerm[TzPayTermFilter.description].Value = dueDays + " Tage netto";
			payTerm[TzPayTermFilter.dueDays].Value = dueDays;
			var save = new DataSet();
			DataTableHelper.AddInitTable(save, tenant);
			save.Tables.Add(payTerm.ExportToDataTable());
			ServiceNetClient.ProcessQueryAsync(TzCommand.CMD_MD_PAYTERM_SAVE, save).GetAwaiter().GetResult();
		}

		string Tenant(string name = TzServerFixture.ClientName)
		{
			var tenants = Assert.IsType<TenantQueryResultMsg>(bus.Ask(new TenantQueryMsg { QueryMsg = new TenantQueryMsgDto() }));
			return tenants.TenantResults.Single(t => t.Name == name).TenantGuid;
		}

		[Fact]
		public void CustomerUpsertForUnknownTenantIsAnsweredWithTheError()
		{
			var answer = bus.Ask(new CustomerUpsertMsg
			{
				UpsertMsgDto = new CustomerUpsertMsgDto
				{
					TenantGuid = Guid.NewGuid().ToString(),
					CustomerMsg = new CustomerMsgDto { CustomerNumber = "1001", Name = "Beispiel GmbH" },
				}
			});

			var confirmation = Assert.IsType<ConfirmationMsg>(answer);
			Assert.False(confirmation.Success);
			Assert.Equal(BbMessageErrorType.ProcessingFailure, confirmation.ErrorType);
			Assert.Equal(nameof(CustomerUpsertMsg), confirmation.OriginalMessageType);
			// der Server kennt den Mandanten nicht (_INIT_.clientGuid): ServiceNetClient meldet den Fehler des Befehls
			string error = Assert.Single(confirmation.ErrorMessages);
			string notFound = TzLocalization.GetEnumText(TzCommandError.ClientNotFound, false);
			Assert.NotEmpty(notFound);
			Assert.Contains(notFound, error);
		}
	}
}
