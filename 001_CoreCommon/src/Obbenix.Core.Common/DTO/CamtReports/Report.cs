using System;
using System.Collections.Generic;

namespace Obbenix.Core.Common.DTO.CamtReports
{
    // gespeicherter CAMT-Auszug mit Inhalt (XML)
    public class Report
    {
        public int camtReportId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public string BankAccountNumber { get; set; }
        public string IBAN { get; set; }
        public string AltIban { get; set; }
        public string Content { get; set; }
        public int Type { get; set; }
        public bool Processed { get; set; }
    }

    public class ListResult
    {
        public IEnumerable<Report> Reports { get; set; }
    }

    public class ReportContent
    {
        public int ReportId { get; set; }
        public string Content { get; set; }
    }

    public class ContentListResult
    {
        public IEnumerable<ReportContent> ReportContents { get; set; }
    }

    public class CamtParsingSettings
    {
        public CamtParsingSettings() { }

        public CamtParsingSettings(bool valueDateAsDocDate, TextField[] textFields)
        {
            ValueDateAsDocDate = valueDateAsDocDate;
            TextFields = textFields ?? TextFields;
        }

        // Valutadatum statt Buchungsdatum als Belegdatum
        public bool ValueDateAsDocDate { get; set; }

        // Felder der Buchung, aus denen der Buchungstext zusammengesetzt wird
        public TextField[] TextFields { get; set; } = { TextField.PartyName, TextField.RemittanceInfo, TextField.ReferenceNumber };
    }

    // Werte wie SelviRel.TextField
    public enum TextField
    {
        PartyName = 0,
        EndToEndId = PartyName,
        RemittanceInfo = 1,
        ReferenceNumber = 2,
        Refence = ReferenceNumber,
        AdditionalInfo = 3,
    }

    // Auswahl der Auszüge: Konto (Nummer oder IBAN), Zeitraum, Art
    public class ReportFilter
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public bool OnlyUnprocessed { get; set; }
        public string BankAccountNumber { get; set; }
        public string IBAN { get; set; }
        public string AltIBAN { get; set; }
        public int? Type { get; set; }
        public int[] ReportIds { get; set; }
        public CamtParsingSettings ParsingSettings { get; set; } = new CamtParsingSettings();
    }
}
