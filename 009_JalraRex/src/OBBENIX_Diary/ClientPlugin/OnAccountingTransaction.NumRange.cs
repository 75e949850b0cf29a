namespace JalraRex
{
    using System.Collections.Generic;
    using System.Data;
    using IxtaVik;
    using System;

    /// <summary>
    /// Vorgabe-Nummernkreis und MWST-Codes der Buchungsmaske: aus OnAccountingTransaction.cs dieses Ordners hierher
    /// verschoben und an das Schema der Installation angepasst (UserFiscalYear.def*NumRangeFID je Maskenart, auch für
    /// die Vorgaben des Benutzers (GetFiscalYearDefaults),
    /// FiscalYear.defDocumentNumberFID, NumRange mit Ende stopNum; VAT mit den Sätzen der MWST-Periode aus VATRate).
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// Search for active Fiscalyear (most likely ZA) and adapt profile value DefNumRange
        /// </summary>
        internal static TzCommandError AnalizeDefNumRange(TzNetClient TZ_CI)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            TzCommandError Error;
            TzDataTable dt_Settings = new TzDataTable(TzTable.Transaction, TZ_CI.ds_out);
            DataTable dt_NumRange = TZ_CI.ds_out.Tables["NumRange"];

            if (dt_Settings != null && dt_Settings.Rows.Count == 1 && dt_NumRange != null)
            {
                TzDataRow dr = dt_Settings.Rows[0];
                TzTransactionType TransactionType = (TzTransactionType)dr[TzTransactionFilter.TransactionType].IntValue;
                TzTransactionEditorType editorType = (TzTransactionEditorType)dr[TzTransactionFrnFilter.EditorTypeFID].IntValue;
                int FYID = dr[TzTransactionFilter.FYID].Assigned ? dr[TzTransactionFilter.FYID].IntValue : -1;
                int NRFYID = dr[TzTransactionFrnFilter.numRangeFID].Assigned ? dr[TzTransactionFrnFilter.numRangeFID].IntValue : -1;

                // die Vorgabe des Benutzers je Maske: einfache und Sammelbuchung nach Belegart, Rechnungen und
                // Zahlungen nach ihrer Maske (die Rolle der Partei steckt hier in der Maskenart)
                Enum settingsfilter = null;
                switch (TransactionType)
                {
                    case TzTransactionType.Simple:
                        settingsfilter = TzUserFiscalYearFilter.defSimpleNumRangeFID;
                        break;
                    case TzTransactionType.Compound:
                        settingsfilter = TzUserFiscalYearFilter.defCompoundNumRangeFID;
                        break;
                    default:
                        switch (editorType)
                        {
                            case TzTransactionEditorType.SalesInvoice:
                            case TzTransactionEditorType.CreditNote:
                                settingsfilter = TzUserFiscalYearFilter.defSalesInvoiceNumRangeFID;
                                break;
                            case TzTransactionEditorType.PurchaseInvoice:
                            case TzTransactionEditorType.DebitNote:
                                settingsfilter = TzUserFiscalYearFilter.defPurchaseInvoiceNumRangeFID;
                                break;
                            case TzTransactionEditorType.DebtorPayment:
                                settingsfilter = TzUserFiscalYearFilter.defSalesManualNumRangeFID;
                                break;
                            case TzTransactionEditorType.CreditorPayment:
                                settingsfilter = TzUserFiscalYearFilter.defPurchaseManualNumRangeFID;
                                break;
                            case TzTransactionEditorType.DebtorPaymentRun:
                                settingsfilter = TzUserFiscalYearFilter.defSalesPaymentRunNumRangeFID;
                                break;
                            case TzTransactionEditorType.CreditorPaymentRun:
                                settingsfilter = TzUserFiscalYearFilter.defPurchasePaymentRunNumRangeFID;
                                break;
                            case TzTransactionEditorType.PaymentESR:
                                settingsfilter = TzUserFiscalYearFilter.defESRPaymentNumRangeFID;
                                break;
                        }
                        break;
                }
                if (FYID == -1) FYID = TZ_CI.FiscalYearID;

                int defNR = -1;
                if (settingsfilter != null)
                {
                    dbm.Table = TzTable.UserFiscalYear;
                    dbm.SelFlt = dbm.SelFlt.Empty | settingsfilter;
                    dbm.Criteria.Add(TzUserFiscalYearFilter.FiscalyearID, TzSQLOperator.eq, FYID);
                    dbm.Criteria.Add(TzUserFiscalYearFilter.UserID, TzSQLOperator.eq, TZ_CI.UserID);

                    Error = dbm.dbSelect(out TzDataTable dt_Profile);
                    if (Error != TzCommandError.NoError) return Error;
                    if (dt_Profile.Rows.Count > 0)
                    {
                        defNR = dt_Profile.Rows[0][settingsfilter].IntValue;
                    }
                }
                if (defNR == -1)
                {
                    // ohne Vorgabe des Benutzers: der Vorgabe-Nummernkreis des Geschäftsjahrs
                    dbm.Table = TzTable.FiscalYear;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.defDocumentNumberFID;
                    dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.eq, FYID);
                    dbm.Criteria.Add(TzFiscalYearFilter.Client, TzSQLOperator.eq, TZ_CI.ClientID);
                    Error = dbm.dbSelect(out TzDataTable dtFiscalYear);
                    if (Error != TzCommandError.NoError) return Error;

                    if (dtFiscalYear.Rows.Count > 0)
                    {
                        defNR = dtFiscalYear.Rows[0][TzFiscalYearFilter.defDocumentNumberFID].IntValue;
                    }
                }

                // ein bestehender Beleg behält seinen Nummernkreis; ein neuer nimmt die Vorgabe, solange sie noch
                // Nummern hat (sonst bleibt der Vorgabe-Nummernkreis des Geschäftsjahrs)
                if (dr.Guid == Guid.Empty || NRFYID <= 0)
                {
                    NRFYID = -1;
                    foreach (DataRow drNR in dt_NumRange.Rows)
                    {
                        TzDataRow nr = new TzDataRow(TzTable.NumRange, drNR);
                        if (nr.ID != defNR)
                            continue;
                        int stopNum = nr[TzNumRangeFrnFilter.stopNum].IntValue;
                        if (stopNum <= 0 || nr[TzNumRangeFilter.currNum].IntValue <= stopNum)
                            NRFYID = defNR;
                    }
                }
                if (NRFYID > 0 && dt_NumRange.Columns.Contains("isDefault"))
                {
                    foreach (DataRow drNR in dt_NumRange.Rows)
                    {
                        drNR["isDefault"] = (int)drNR["numRangeID"] == NRFYID;
                    }
                }
            }

            return TzCommandError.NoError;
        }

        /// <summary>
        /// Die Vorgabe-Nummernkreise des Benutzers (Spalten def*NumRangeFID von UserFiscalYear) mit ihrer aktuellen
        /// Nummer (Fremdfelder def*CurrNum); aus ObbeNix_DLL/OnDocuments/OnAT.cs verschoben, die Paare dieses Schemas
        /// (wie sie 024 Defaults.FillFromUserFiscalYear liest)
        /// </summary>
        private static readonly List<KeyValuePair<Enum, Enum>> listFYEnums = new List<KeyValuePair<Enum, Enum>>()
            {
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defSimpleNumRangeFID, TzUserFiscalYearFrnFilter.defSimpleCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defCompoundNumRangeFID, TzUserFiscalYearFrnFilter.defCompoundCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defPurchaseInvoiceNumRangeFID, TzUserFiscalYearFrnFilter.defPurchaseInvoiceCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defSalesInvoiceNumRangeFID, TzUserFiscalYearFrnFilter.defSalesInvoiceCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defPurchaseManualNumRangeFID, TzUserFiscalYearFrnFilter.defPurchaseManualCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defSalesManualNumRangeFID, TzUserFiscalYearFrnFilter.defSalesManualCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defPurchasePaymentRunNumRangeFID, TzUserFiscalYearFrnFilter.defPurchasePaymentRunCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defSalesPaymentRunNumRangeFID, TzUserFiscalYearFrnFilter.defSalesPaymentRunCurrNum),
                new KeyValuePair<Enum, Enum>(TzUserFiscalYearFilter.defESRPaymentNumRangeFID, TzUserFiscalYearFrnFilter.defESRPaymentCurrNum)};

        /// <summary>
        /// Default Num Ranges via profile settings: die Vorgaben des Benutzers im geöffneten Geschäftsjahr als Tabelle
        /// UserFiscalYear in ds; wo der Benutzer keine hat, der Vorgabe-Nummernkreis des Geschäftsjahrs
        /// (defDocumentNumberFID) mit seiner aktuellen Nummer (aus OnAccountingTransaction.cs verschoben)
        /// </summary>
        public static TzCommandError GetFiscalYearDefaults(TzNetClient TZ_CI, DataSet ds)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.UserFiscalYear);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            foreach (KeyValuePair<Enum, Enum> FYRange in listFYEnums)
                dbm.FrnFlt = dbm.FrnFlt | FYRange.Value;

            dbm.Criteria.Add(TzUserFiscalYearFilter.FiscalyearID, TzSQLOperator.eq, TZ_CI.FiscalYearID);
            dbm.Criteria.Add(TzUserFiscalYearFilter.UserID, TzSQLOperator.eq, TZ_CI.UserID);
            TzCommandError Error = dbm.dbSelect(out TzDataTable dt_Profile);
            if (Error != TzCommandError.NoError) return Error;
            if (dt_Profile.Rows.Count == 0)
            {
                TzDataRow newProfile = dt_Profile.NewRow();
                newProfile[TzUserFiscalYearFilter.FiscalyearID].Value = TZ_CI.FiscalYearID;
                newProfile[TzUserFiscalYearFilter.UserID].Value = TZ_CI.UserID;
                dt_Profile.Rows.Add(newProfile);
            }
            TzDataRow dr_Profile = dt_Profile.Rows[0];
            List<KeyValuePair<Enum, Enum>> ReadyList = new List<KeyValuePair<Enum, Enum>>();
            foreach (KeyValuePair<Enum, Enum> FYRange in listFYEnums)
            {
                if (dr_Profile[FYRange.Key].IntValue == -1)
                    ReadyList.Add(FYRange);
            }
            if (ReadyList.Count > 0)
            {
                // der Vorgabe-Nummernkreis des Geschäftsjahrs und seine aktuelle Nummer
                dbm.Table = TzTable.FiscalYear;
                dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.defDocumentNumberFID;
                dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.eq, TZ_CI.FiscalYearID);
                Error = dbm.dbSelect(out TzDataTable dt_FiscalYear);
                if (Error != TzCommandError.NoError) return Error;
                int defNumRangeID = dt_FiscalYear.Rows.Count > 0 ? dt_FiscalYear.Rows[0][TzFiscalYearFilter.defDocumentNumberFID].IntValue : -1;

                dbm.Table = TzTable.NumRange;
                dbm.SelFlt = dbm.SelFlt.Empty | TzNumRangeFilter.ID | TzNumRangeFilter.currNum;
                dbm.Criteria.Add(TzNumRangeFilter.FYID, TzSQLOperator.eq, TZ_CI.FiscalYearID);
                dbm.Criteria.Add(TzNumRangeFilter.ID, TzSQLOperator.eq, defNumRangeID);

                Error = dbm.dbSelect(out TzDataTable dt_Result);
                if (Error != TzCommandError.NoError) return Error;
                if (dt_Result.Rows.Count > 0)
                {
                    int NWSpID = dt_Result.Rows[0].ID;
                    int NWSpNr = dt_Result.Rows[0][TzNumRangeFilter.currNum].IntValue;
                    foreach (KeyValuePair<Enum, Enum> FYRange in ReadyList)
                    {
                        dr_Profile[FYRange.Key].Value = NWSpID;
                        dr_Profile[FYRange.Value].Value = NWSpNr;
                    }
                }
            }

            if (ds.Tables.Contains(dt_Profile.TableName))
            {
                ds.Tables.Remove(dt_Profile.TableName);
            }
            dt_Profile.ExportToDataSet(ds);
            return Error;
        }

        /// <summary>
        /// MWST-Codes des Mandanten mit Satz, Quote und Konto der MWST-Periode; Codes der Buchungen, die in der
        /// Periode fehlen, kommen mit den Werten der Buchung dazu
        /// </summary>
        internal static TzCommandError GetVATTable(TzNetClient TZ_CI, DataTable dt_Posting, ref DataTable dt_VAT, int vatPeriodID = -1)
        {
            if (vatPeriodID == -1)
            {
                vatPeriodID = TZ_CI.VatPeriodID;
            }
            TzCommandError Error;
            //missing VAT if not exists
            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            dbm.Table = TzTable.VAT;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                TzVATFrnFilter.rate |
                TzVATFrnFilter.quote |
                TzVATFrnFilter.accountFID |
                TzVATFrnFilter.accountCode |
                TzVATFrnFilter.isInputTax;


            dbm.Criteria.Add(TzVATFrnFilter.VATPeriodID, TzSQLOperator.eq, vatPeriodID);
            dbm.Criteria.Add(TzVATFilter.Client, TzSQLOperator.eq, TZ_CI.ClientID);

            dbm.Order.Add(TzVATFilter.Code);

            Error = dbm.dbSelect(out dt_VAT);
            if (Error != TzCommandError.NoError)
            {
                return Error;
            }
            dt_VAT.TableName = "VAT";
            Dictionary<int, DataRow> dict_VAT = new Dictionary<int, DataRow>();
            foreach (DataRow dr in dt_VAT.Rows)
            {
                dict_VAT[(int)dr["vatID"]] = dr;
            }
            if (dt_Posting != null)
            {
                foreach (DataRow row in dt_Posting.Rows)
                {
                    int vatID = (int)row["vatFID"];
                    if (vatID != -1)
                    {
                        if (dict_VAT.ContainsKey(vatID))
                        {
                            DataRow drVAT = dict_VAT[vatID];
                            decimal vatPercent = row.GetSafeValue<decimal>("vatPercent", 0);
                            decimal vatQuote = row.GetSafeValue<decimal>("vatQuote", 0);
                            if (vatPercent != 100)
                            {
                                if (drVAT.GetSafeValue<decimal>("rate", 0) != vatPercent)
                                {
                                    drVAT.SetField("rate", vatPercent);
                                }
                                if (drVAT.GetSafeValue<decimal>("quote", 0) != vatQuote)
                                {
                                    drVAT.SetField("quote", vatQuote);
                                }
                            }
                        }
                        else
                        {
                            // new VAT check
                            dbm.Table = TzTable.VAT;
                            dbm.SelFlt = dbm.SelFlt.All;
                            dbm.Criteria.Add(TzVATFilter.ID, TzSQLOperator.eq, vatID);

                            Error = dbm.dbSelect(out DataTable dtVAT);
                            if (Error != TzCommandError.NoError)
                            {
                                return Error;
                            }
                            if (dtVAT.Rows.Count > 0)
                            {
                                DataRow drVAT = dt_VAT.NewRow();
                                foreach (DataColumn column in dt_VAT.Columns)
                                {
                                    if (dtVAT.Columns.Contains(column.ColumnName))
                                        drVAT[column] = dtVAT.Rows[0][column.ColumnName];
                                }
                                drVAT["rate"] = row["vatPercent"];
                                drVAT["quote"] = row["vatQuote"];
                                drVAT["accountFID"] = row["vatAccountFID"];
                                dt_VAT.Rows.Add(drVAT);
                                dict_VAT[vatID] = drVAT;
                            }
                        }
                    }
                }
            }
            return Error;
        }
    }
}
