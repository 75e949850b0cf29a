using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex.Action.Reports.VAT;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Offizielle MWST-Abrechnung (GL_VAT_OFFICIAL): die Ziffern der MWST-Gruppen der Periode aus den Buchungen
    /// (VatOfficialReportCalculator), als eine Zeile der Tabelle VatGroup (_Report_VatGroup): je Gruppe die Steuer g_Ziffer,
    /// der Umsatz net_g_Ziffer und der Satz rate_g_Ziffer, dazu die Periode und die Abrechnungsart des Mandanten.
    /// Aus dieser Tabelle baut TzReportsManager.GetVatReportXml (DataSetVatSource) die eidgenössische Abrechnung.
    /// Filter wie 030 TzReportFilter_VAT_Official.
    /// </summary>
    internal class TzVATOfficialReport : TzGLReport
    {
        internal const string VatGroupTableName = "VatGroup";

        internal override TzReportType Type => TzReportType.GL_VAT_OFFICIAL;

        #region Filter

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError Error = base.CreateFilter(TZ_CI);
            if (Error != TzCommandError.cmdError_None) return Error;

            // Vorgabe: die Daten des Geschäftsjahres
            DateTime dateFrom = DateTime.Now;
            DateTime dateUntil = DateTime.Now;
            Error = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
            if (Error != TzCommandError.cmdError_None) return Error;

            m_reportFilter.Columns.Add("printCurrentDate", typeof(bool));
            m_reportFilter.Columns.Add("additionalTitle", typeof(string));
            m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
            m_reportFilter.Columns.Add("emptyBlank", typeof(bool));
            m_reportFilter.Columns.Add("deductPreviousReports", typeof(bool));
            m_reportFilter.Columns.Add("isRatePreprinted", typeof(bool));
            m_reportFilter.Columns.Add("isReconciliation", typeof(bool));
            m_reportFilter.Columns.Add("creatorDetails", typeof(string));
            m_reportFilter.Columns.Add("offsetTop", typeof(int));
            m_reportFilter.Columns.Add("offsetLeft", typeof(int));
            m_reportFilter.Columns.Add("currencyFID", typeof(int));
            m_reportFilter.Columns.Add("exchangeRate", typeof(decimal));

            DataRow dr = m_reportFilter.Rows[0];
            dr["printCurrentDate"] = false;
            dr["additionalTitle"] = string.Empty;
            dr["dateFrom"] = dateFrom;
            dr["dateUntil"] = dateUntil;
            dr["emptyBlank"] = false;
            dr["deductPreviousReports"] = false;
            dr["isRatePreprinted"] = false;
            dr["isReconciliation"] = false;
            dr["creatorDetails"] = string.Empty;
            dr["offsetTop"] = -1;
            dr["offsetLeft"] = -1;
            dr["currencyFID"] = -1;
            dr["exchangeRate"] = decimal.Zero;

            return TzCommandError.cmdError_None;
        }

        #endregion

        #region Daten

        /// <summary>
        /// Abrechnungsart (Saldosteuersatz, vereinnahmt) und Leitwährung des Mandanten
        /// </summary>
        protected static TzCommandError GetClientVatSettings(TzNetClient TZ_CI, TzDBManager db, out bool vatSimplefied, out bool vatPaymentBased, out int keyCurrencyID)
        {
            vatSimplefied = vatPaymentBased = false;
            keyCurrencyID = -1;
            TzDataTable data = null;
            db.Table = TzTable.Client;
            db.SelFlt = db.SelFlt.Empty | TzClientFilter.vatSimplefied | TzClientFilter.vatPaymentBased;
            db.FrnFlt = db.FrnFlt.Empty | TzClientFrnFilter.defCurrencyFID;
            db.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            TzCommandError Error = db.dbSelect(out data);
            if (Error != TzCommandError.cmdError_None) return Error;
            if (data.Rows.Count == 0) return TzCommandError.ClientNotFound;
            vatSimplefied = data.Rows[0][TzClientFilter.vatSimplefied].BooleanValue;
            vatPaymentBased = data.Rows[0][TzClientFilter.vatPaymentBased].BooleanValue;
            keyCurrencyID = data.Rows[0][TzClientFrnFilter.defCurrencyFID].IntValue;
            return TzCommandError.cmdError_None;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzDBManager db = new TzDBManager(TZ_CI, false);

            TzCommandError Error = GetClientVatSettings(TZ_CI, db, out bool vatSimplefied, out bool vatPaymentBased, out int keyCurrencyID);
            if (Error != TzCommandError.cmdError_None) return Error;

            // die MWST-Codes des Mandanten
            TzDataTable dataVats = null;
            db.Table = TzTable.Vat;
            db.SelFlt = db.SelFlt.Empty | TzVATFilter.ID | TzVATFilter.code;
            db.Criteria.Add(TzVATFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            db.Order.Add(TzVATFilter.code);
            Error = db.dbSelect(out dataVats);
            if (Error != TzCommandError.cmdError_None) return Error;
            List<Vat> vats = dataVats.Rows.Select(dr => new Vat(dr["vatID"].IntValue, dr["code"].StringTrimValue)).ToList();

            DataRow filter = m_reportFilter.Rows[0];
            DateTime dateFrom = (DateTime)filter["dateFrom"];
            DateTime dateUntil = (DateTime)filter["dateUntil"];
            bool deductPreviousReports = Flag(filter, "deductPreviousReports");
            // ohne Währung im Filter (-1, vom SAPI-Client 0) die Leitwährung
            int currencyID = filter.Table.Columns.Contains("currencyFID") && !filter.IsNull("currencyFID") && (int)filter["currencyFID"] > 0
                ? (int)filter["currencyFID"] : keyCurrencyID;
            decimal? fixedRate = filter.Table.Columns.Contains("exchangeRate") && !filter.IsNull("exchangeRate") && (decimal)filter["exchangeRate"] != decimal.Zero
                ? (decimal?)filter["exchangeRate"] : null;

            // Währung der Abrechnung
            TzDataTable dataCurrency = null;
            db.Table = TzTable.Currency;
            db.SelFlt = db.SelFlt.Empty | TzCurrencyFilter.currencyID | TzCurrencyFilter.isoCode | TzCurrencyFilter.unit;
            db.Criteria.Add(TzCurrencyFilter.currencyID, TzSQLOperator.EqualTo, currencyID);
            Error = db.dbSelect(out dataCurrency);
            if (Error != TzCommandError.cmdError_None) return Error;
            Currency currency = dataCurrency.Rows.Count == 0 ? Currency.Empty
                : new Currency(currencyID, dataCurrency.Rows[0]["isoCode"].StringTrimValue,
                    dataCurrency.Rows[0]["unit"].DecimalValue == decimal.Zero ? decimal.One : dataCurrency.Rows[0]["unit"].DecimalValue);

            // die Ziffern aus den Buchungen (vereinnahmt: die bezahlten Anteile der Rechnungen)
            var postingFinder = new PostingFinder(TZ_CI);
            var vatPeriods = new VatPeriodsCollection(new VatPeriodsFinder(db, TZ_CI.ClientID));
            IVatPostingSource postingSource = !vatPaymentBased
                ? (IVatPostingSource)new VatPostingSource(postingFinder)
                : new VatPaymentBasedPostingSource(postingFinder, vatPeriods);
            var calculator = new VatOfficialReportCalculator(vatPeriods, postingSource,
                new CurrencyConverter(db, TZ_CI.ClientID, keyCurrencyID, fixedRate), new VatOffcialSavedReportSource(TZ_CI));
            VatOfficialReport report = calculator.Calculate(vats, new DateRange(dateFrom, dateUntil), currency, deductPreviousReports);
            if (!string.IsNullOrEmpty(report.ErrorMessage))
                TzServer.LogMessage("TzVATOfficialReport", report.ErrorMessage);

            DataRow row = CreateVatGroupTable(dateFrom, dateUntil, vatSimplefied, vatPaymentBased, currency.Code, report.ErrorMessage);
            foreach (VatGroupAmount groupAmount in report.GroupAmounts.OrderBy(g => g.VatGroup.Code))
            {
                Amount amount = groupAmount.Amount;
                AddGroup(row, groupAmount.VatGroup.Code, amount.VatAmount, amount.NetAmount,
                    groupAmount.VatGroup.Rate != null ? groupAmount.VatGroup.Rate.Value : amount.Rate.Value);
            }
            m_dataMember.Rows.Add(row);

            return TzCommandError.cmdError_None;
        }

        /// <summary>
        /// Tabelle VatGroup mit ihrer Zeile (noch nicht eingefügt): Periode, Abrechnungsart, Währung
        /// </summary>
        protected DataRow CreateVatGroupTable(DateTime dateFrom, DateTime dateUntil, bool vatSimplefied, bool vatPaymentBased, string currencyCode, string warning)
        {
            m_dataMember = new DataTable(VatGroupTableName);
            m_dataMember.Columns.Add("date", typeof(DateTime));
            m_dataMember.Columns.Add("dateFrom", typeof(DateTime));
            m_dataMember.Columns.Add("dateUntil", typeof(DateTime));
            m_dataMember.Columns.Add("vatSimplefied", typeof(bool));
            m_dataMember.Columns.Add("vatPaymentBased", typeof(bool));
            m_dataMember.Columns.Add("currencyCode", typeof(string));
            m_dataMember.Columns.Add("warning", typeof(string));
            DataRow row = m_dataMember.NewRow();
            row["date"] = DateTime.Now;
            row["dateFrom"] = dateFrom;
            row["dateUntil"] = dateUntil;
            row["vatSimplefied"] = vatSimplefied;
            row["vatPaymentBased"] = vatPaymentBased;
            row["currencyCode"] = currencyCode ?? string.Empty;
            row["warning"] = (object)warning ?? DBNull.Value;
            return row;
        }

        /// <summary>
        /// Ziffer einer MWST-Gruppe: Steuer g_Ziffer, Umsatz net_g_Ziffer, Satz rate_g_Ziffer
        /// </summary>
        protected static void AddGroup(DataRow row, string code, decimal vatAmount, decimal netAmount, decimal rate)
        {
            string column = "g_" + code;
            if (row.Table.Columns.Contains(column))
                return;
            row.Table.Columns.Add(column, typeof(decimal));
            row.Table.Columns.Add("net_" + column, typeof(decimal));
            row.Table.Columns.Add("rate_" + column, typeof(decimal));
            row[column] = vatAmount;
            row["net_" + column] = netAmount;
            row["rate_" + column] = rate;
        }

        static bool Flag(DataRow filter, string column) =>
            filter.Table.Columns.Contains(column) && !filter.IsNull(column) && (bool)filter[column];

        #endregion
    }

    /// <summary>
    /// Die gespeicherte MWST-Abrechnung (GL_VAT_OFFICIAL_SAVED, Declaration): beim Speichern ihres Filters werden die Ziffern
    /// der Periode mit ihm gespeichert (je Gruppe Ziffer, net_Ziffer, rate_Ziffer und die Währung currencyCode, wie
    /// VatOffcialSavedReportSource sie für den Abzug früherer Abrechnungen liest); ein Filter mit gespeicherten Ziffern gibt
    /// sie wieder, sonst rechnet sie wie die offizielle Abrechnung. TzReportsManager.GetVatReportXml macht aus ihnen das XML.
    /// </summary>
    internal class TzVATOfficialSavedReport : TzVATOfficialReport
    {
        const string NetPrefix = "net_";
        const string RatePrefix = "rate_";

        internal override TzReportType Type => TzReportType.GL_VAT_OFFICIAL_SAVED;

        internal override TzCommandError SaveReportFilter(TzNetClient TZ_CI)
        {
            if (SavedCodes().Length == 0)
            {
                TzCommandError Error = base.GetDataMember(TZ_CI);
                if (Error != TzCommandError.cmdError_None) return Error;

                DataRow groups = m_dataMember.Rows[0];
                DataRow filter = FilterRow;
                foreach (DataColumn column in m_dataMember.Columns.Cast<DataColumn>().Where(c => c.ColumnName.StartsWith("g_")).ToArray())
                {
                    string code = column.ColumnName.Substring(2);
                    SetFilterValue(filter, code, groups[column]);
                    SetFilterValue(filter, NetPrefix + code, groups[NetPrefix + column.ColumnName]);
                    SetFilterValue(filter, RatePrefix + code, groups[RatePrefix + column.ColumnName]);
                }
                if (!ReportFilter.Columns.Contains("currencyCode"))
                    ReportFilter.Columns.Add("currencyCode", typeof(string));
                filter["currencyCode"] = groups["currencyCode"];
            }
            return base.SaveReportFilter(TZ_CI);
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            string[] codes = SavedCodes();
            if (codes.Length == 0)
                return base.GetDataMember(TZ_CI);

            // die gespeicherten Ziffern
            TzCommandError Error = GetClientVatSettings(TZ_CI, new TzDBManager(TZ_CI, false), out bool vatSimplefied, out bool vatPaymentBased, out int keyCurrencyID);
            if (Error != TzCommandError.cmdError_None) return Error;
            DataRow filter = FilterRow;
            DataRow row = CreateVatGroupTable((DateTime)filter["dateFrom"], (DateTime)filter["dateUntil"], vatSimplefied, vatPaymentBased,
                filter.Table.Columns.Contains("currencyCode") ? filter["currencyCode"] as string : null, null);
            foreach (string code in codes.OrderBy(c => c))
                AddGroup(row, code, Decimal(filter, code), Decimal(filter, NetPrefix + code), Decimal(filter, RatePrefix + code));
            m_dataMember.Rows.Add(row);
            return TzCommandError.cmdError_None;
        }

        string[] SavedCodes() =>
            ReportFilter.Columns.Cast<DataColumn>().Where(c => c.ColumnName.StartsWith(NetPrefix)).Select(c => c.ColumnName.Substring(NetPrefix.Length)).ToArray();

        static void SetFilterValue(DataRow filter, string column, object value)
        {
            if (!filter.Table.Columns.Contains(column))
                filter.Table.Columns.Add(column, typeof(decimal));
            filter[column] = value;
        }

        static decimal Decimal(DataRow filter, string column) =>
            filter.Table.Columns.Contains(column) && !filter.IsNull(column) ? Convert.ToDecimal(filter[column]) : decimal.Zero;
    }
}
