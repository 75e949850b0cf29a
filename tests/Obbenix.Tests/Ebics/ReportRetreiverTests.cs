using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanviRa;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Obbenix.Core.Application.Services.CamtReports.Reports;
using Xunit;
using ZALVILIX;

namespace Obbenix.Tests.Ebics
{
    /// <summary>
    /// Automatischer Abruf der Auszüge (005 ReportRetreiver) mit den gespeicherten Einstellungen eines Bankkontos über EBICS
    /// vom Bank-Stand-in: jede abgeholte Datei wird in ihre Dokumente geteilt und von 006 gelesen.
    /// </summary>
    public class ReportRetreiverTests : IClassFixture<EbicsBankStandIn>
    {
        private readonly EbicsBankStandIn _bank;

        public ReportRetreiverTests(EbicsBankStandIn bank)
        {
            _bank = bank;
        }

        // Protokoll des Abrufs: Meldungen mit ihren Ausnahmen
        private sealed class RetrieveLog : ILogger<ReportRetreiver>
        {
            public readonly List<string> Entries = new List<string>();
            public IDisposable BeginScope<TState>(TState state) => null;
            public bool IsEnabled(LogLevel logLevel) => true;
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
                Entries.Add(formatter(state, exception) + (exception == null ? string.Empty : " " + exception.Message));
        }

        private static async Task<DocumentManager[]> Retrieve(SelviRel.EBICSServerSettings settings, RetrieveLog log) =>
            (await new ReportRetreiver(log)
                .GetReports(CustomSerializer.Serialize(settings, false), new DateTime(2026, 12, 1), new DateTime(2026, 12, 31), CancellationToken.None)).ToArray();

        [Fact]
        public async Task StatementsOfTheMonthComeBackAsDocuments()
        {
            var settings = _bank.CreateSettings("USER1");
            (await _bank.InitialiseAsync(settings)).Dispose();
            string camt = File.ReadAllText(EbicsTestData.Camt053File);
            string folder = Path.Combine(_bank.DataDir, "download", "camt.053");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "stmt-2026-11.xml"), camt);
            File.WriteAllText(Path.Combine(folder, "stmt-2026-11b.xml"), camt.Replace("STMT-2026-11", "STMT-2026-11B"));

            var log = new RetrieveLog();
            DocumentManager[] documents = await Retrieve(settings, log);

            Assert.True(documents.Length == 2, string.Join(Environment.NewLine, log.Entries));
            Assert.All(documents, d => Assert.Equal("CH9300762011623852957", Assert.Single(Assert.IsType<camt_053_001_04Manager>(d).Statements).IBAN));
        }

        [Fact]
        public async Task UnknownSubscriberOrSettingsOfNoBankGetNoDocuments()
        {
            // die Bank kennt den Teilnehmer nicht (091003): keine Dokumente
            Assert.Empty(await Retrieve(_bank.CreateSettings("NOBODY"), new RetrieveLog()));

            // gespeicherte Einstellungen, die keine Bankverbindung sind: der Fehler geht ins Protokoll, keine Dokumente
            var log = new RetrieveLog();
            var documents = await new ReportRetreiver(log).GetReports(CustomSerializer.Serialize(new SelviRel.PublicSettings(), false),
                new DateTime(2026, 12, 1), new DateTime(2026, 12, 31), CancellationToken.None);
            Assert.Empty(documents);
            Assert.Contains(log.Entries, e => e.StartsWith("ReportRetreiver.GetReports"));
        }
    }
}
