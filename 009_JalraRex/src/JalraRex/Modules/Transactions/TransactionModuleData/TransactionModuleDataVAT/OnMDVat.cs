/*
 * Serves the VAT master data commands: it reads VAT codes for one period, lists every rate row of
 * the client, loads a client's periods, group details and codes by client GUID, saves one code
 * together with its rate for the session period, deletes codes and checks the client's VAT data by
 * running it through export and import. Every method reads its input from TZ_CI.ds_in and returns
 * a TzCommandError, stopping at the first result that is not Ok. Most methods query through a
 * TzDBManager and return their tables through TZ_CI.AddOutTable or ds_out. Save and delete then
 * queue a client cache clear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelbeNix;
using IxtaVik;
using IxtaVik.Shared;

namespace JalraRex
{
    internal partial class OnMDVatCommon
    {
        internal class OnMDVat : SQLTransaction
        {
            /// <summary>
            /// Picks the period in three steps, each one able to replace the one before: the
            /// session's VatPeriodID, then the period that holds a Settings date, then an explicit
            /// Settings vatPeriodId. The explicit id is checked last, so it wins when both columns
            /// are sent. It then reads the client's VAT codes for that period through the VAT data
            /// view.
            /// </summary>
            internal static TzCommandError bllGet(TzNetClient TZ_CI)
            {
                TzCommandError err;

                int vatPeriodId = TZ_CI.VatPeriodID;
                TzDBManager dbMan = new TzDBManager(TZ_CI, false);

                if (TZ_CI.ds_in.Tables.Contains("Settings"))
                {
                    if (TZ_CI.ds_in.Tables["Settings"].Columns.Contains("date"))
                    {
                        // Only the first Settings row is read, and the cell must hold a DateTime
                        // for the cast to work.
                        DateTime date = (DateTime)TZ_CI.ds_in.Tables["Settings"].Rows[0]["date"];

                        // die Periode des Datums: das Schema kennt nur den Beginn einer Periode (das Ende ist der Tag vor
                        // dem Beginn der nächsten), also die zuletzt begonnene bis zum Datum
                        dbMan.Table = TzTable.VATPeriod;
                        dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodFilter.vatperiodID;
                        // A period start on or before the date, sorted newest first with a top of
                        // 1, gives the period that contains the date. Example: with periods
                        // starting on 1 January and 1 July, a date of 15 March matches only the
                        // January start, so that period is chosen.
                        dbMan.Criteria.Add(TzVATPeriodFilter.dateFrom, TzSQLOperator.LessThanOrEqualTo, date, true);
                        dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);
                        dbMan.Order.Add(TzVATPeriodFilter.dateFrom, SortOrder.DESC);
                        dbMan.TopValue = 1;

                        TzDataTable dtVatPeriod;
                        err = dbMan.dbSelect(out dtVatPeriod);
                        if (err != TzCommandError.Ok)
                            return err;

                        // If no period starts on or before the date, vatPeriodId keeps the session
                        // value.
                        if (dtVatPeriod.Rows.Count > 0)
                        {
                            vatPeriodId = dtVatPeriod.Rows[0].ID;
                        }
                    }

                    if (TZ_CI.ds_in.Tables["Settings"].Columns.Contains("vatPeriodId"))
                        vatPeriodId = (Int32)TZ_CI.ds_in.Tables["Settings"].Rows[0]["vatPeriodId"];
                }

                dbMan.Table = TzTable.VAT;
                dbMan.Criteria.Add(TzVATFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);

                // A period id of -1 adds no period criterion, so codes from every period of the
                // client are read.
                if (vatPeriodId != -1)
                    dbMan.Criteria.Add(TzVATFrnFilter.vatperiodID, TzSQLOperator.EqualTo, vatPeriodId, true);

                // The parameter is set even when vatPeriodId is -1, and then carries -1.
                dbMan.SetParam(TzFieldParam.VATPeriod_vatperiodID, vatPeriodId);

                TzDBDataViewManager dbViewManager = null;

                // Any error from getting the view manager is returned before dbMan is used, so no
                // table is added to the output.
                err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.VAT, ref dbViewManager);
                if (err != TzCommandError.Ok)
                    return err;

                dbViewManager.FillDBManager(dbMan, true);

                // dateFrom is added only after the view has filled the manager, so the period
                // start is requested on top of the view's columns.
                dbMan.FrnFlt = dbMan.FrnFlt |
                                TzVATFrnFilter.dateFrom;

                DataTable dtVAT = null;

                err = dbViewManager.FillDBTable(dbMan, ref dtVAT);
                if (err != TzCommandError.Ok)
                    return err;

                TZ_CI.AddOutTable(dtVAT);

                return err;
            }

            /// <summary>
            /// Wraps GetAllRates and returns its table to the client only when the query succeeds.
            /// </summary>
            internal static TzCommandError bllGetAllRates(TzNetClient TZ_CI)
            {
                TzCommandError err;

                TzDataTable dtVAT;
                err = GetAllRates(TZ_CI, out dtVAT);
                if (err != TzCommandError.Ok)
                    return err;

                TZ_CI.AddOutTable(dtVAT);
                return err;
            }

            /// <summary>
            /// Reads every VATRate row of the client, joined with the code's text fields, the
            /// account code and the period start. Each rate row is copied into its own row of a
            /// VAT-shaped table, so a code with rates in three periods gives three rows. dtVat is
            /// created before the query runs, so on a query error the caller still gets an empty
            /// table.
            /// </summary>
            internal static TzCommandError GetAllRates(TzNetClient TZ_CI, out TzDataTable dtVat)
            {
                TzCommandError err = TzCommandError.Ok;

                /******Load data******/
                dtVat = new TzDataTable(TzTable.VAT);

                TzDBManager dbMan = new TzDBManager(TZ_CI, false);

                dbMan.Table = TzTable.VATRate;

                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty |
                                TzVATRateFrnFilter.code |
                                TzVATRateFrnFilter.description |
                                TzVATRateFrnFilter.isInclusive |
                                // Konto und Vorsteuer sind hier Spalten von VATRate (SelFlt.All); Kontonummer und Periodenbeginn
                                // liest die Schleife unten
                                TzVATRateFrnFilter.accountCode |
                                TzVATRateFrnFilter.dateFrom;

                dbMan.Criteria.Add(TzVATRateFrnFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID, true);

                DataTable dt_source;
                err = dbMan.dbSelect(out dt_source);
                if (err != TzCommandError.Ok)
                    return err;

                // If the client has no rates, the loop adds nothing and the method returns an
                // empty table with Ok.
                foreach (DataRow source in dt_source.Rows)
                {
                    TzDataRow target = dtVat.AddNewRow();
                    // Source columns ending in FID are the rate row's foreign keys; they become
                    // the VAT table's ID and account columns.
                    target[TzVATFilter.vatID].Value = source["vatFID"];
                    target[TzVATFrnFilter.accountID].Value = source["accountFID"];
                    target[TzVATFilter.code].Value = source["code"];
                    target[TzVATFilter.description].Value = source["description"];
                    target[TzVATFilter.isInclusive].Value = source["isInclusive"];
                    target[TzVATFrnFilter.isInputTax].Value = source["isInputTax"];
                    target[TzVATFrnFilter.quote].Value = source["quote"];
                    target[TzVATFrnFilter.rate].Value = source["rate"];
                    target[TzVATFrnFilter.vatperiodID].Value = source["vatPeriodFID"];
                    target[TzVATFrnFilter.accountCode].Value = source["accountCode"];
                    target[TzVATFrnFilter.dateFrom].Value = source["dateFrom"];
                }

                return err;
            }

            /// <summary>
            /// Resolves the client from the GUID in the Client table, opens that client's database
            /// and returns three tables: its periods, its group details and its codes with their
            /// rates.
            /// </summary>
            internal static TzCommandError bllGetByClientID(TzNetClient TZ_CI)
            {
                TzCommandError err = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in,
                                                                        "Client", 1, new Object[]
                                                                                                { 
                                                                                                    "clientGUID", "System.Guid"
                                                                                                });
                if (err != TzCommandError.Ok)
                    return err;


                Guid clientGuid = (Guid)TZ_CI.ds_in.Tables["Client"].Rows[0]["clientGuid"];

                DradeRen db = TZ_CI.sqlHelper.FindDB(clientGuid);
                // An unknown GUID is not treated as an error. It returns Ok with no output tables.
                if (db == null)
                    return TzCommandError.Ok;

                err = TZ_CI.sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true, false, null, false, null, true);
                if (err != TzCommandError.Ok)
                    return err;


                /******Find Clients******/
                int clientID = TZ_CI.sqlHelper.ClientCache.FindClient(clientGuid).ID;

                /******Load VATPeriod******/
                TzDBManager dbMan = new TzDBManager(TZ_CI, false);
                dbMan.Table = TzTable.VATPeriod;
                // XOR with a flag that All already contains clears it, so every period column
                // except clientID is selected.
                dbMan.SelFlt = dbMan.SelFlt.All ^ TzVATPeriodFilter.clientID;
                // The criterion still filters on clientID even though that column is not selected.
                dbMan.Criteria.Add(TzVATPeriodFilter.clientID, TzSQLOperator.EqualTo, clientID, true);
                // nach Beginn (das Schema hat kein Periodenende; die Perioden folgen lückenlos aufeinander)
                dbMan.Order.Add(TzVATPeriodFilter.dateFrom);

                DataTable dtVatperiod = null;
                err = dbMan.dbSelect(out dtVatperiod);
                if (err != TzCommandError.Ok)
                    return err;


                /******Load VATGroupDetail******/
                dbMan.Table = TzTable.VATGroupDetail;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzVATGroupDetailFrnFilter.vatCode | TzVATGroupDetailFrnFilter.groupCode | TzVATGroupDetailFrnFilter.vatperiodID;
                dbMan.Criteria.Add(TzVATGroupDetailFrnFilter.clientID, TzSQLOperator.EqualTo, clientID, true);

                DataTable dtVATGroupDetail = null;
                err = dbMan.dbSelect(out dtVATGroupDetail);
                if (err != TzCommandError.Ok)
                    return err;

                /******Load VAT && VATRate******/
                dbMan.Table = TzTable.VAT;
                // As for the periods, clientID is removed from the selected columns while the rate
                // columns are joined in.
                dbMan.SelFlt = dbMan.SelFlt.All ^ TzVATFilter.clientID;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzVATFrnFilter.rate | TzVATFrnFilter.quote | TzVATFrnFilter.isInputTax | TzVATFrnFilter.accountCode | TzVATFrnFilter.dateFrom | TzVATFrnFilter.vatperiodID;

                dbMan.Criteria.Add(TzVATFilter.clientID, TzSQLOperator.EqualTo, clientID, true);
                // Sorting by code and then by period start keeps each code's rate rows together,
                // oldest period first.
                dbMan.Order.Add(TzVATFilter.code);
                dbMan.Order.Add(TzVATFrnFilter.dateFrom);

                DataTable dtVAT = null;
                err = dbMan.dbSelect(out dtVAT);
                if (err != TzCommandError.Ok)
                    return err;

                // The tables are added as periods, then group details, then codes, and only after
                // all three queries have succeeded.
                TZ_CI.AddOutTable(dtVatperiod);
                TZ_CI.AddOutTable(dtVATGroupDetail);
                TZ_CI.AddOutTable(dtVAT);

                return err;
            }

            /// <summary>
            /// Saves one VAT code from the input VAT table together with its rate for the session
            /// period, by importing both rows in one CheckIn. It then returns the reloaded code row
            /// for that period in ds_out.
            /// </summary>
            internal static TzCommandError bllSave(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.TableNameInvalid;

                DataSet inData = TZ_CI.ds_in;
                DataSet outData = TZ_CI.ds_out;

                TzDBManager dbMan = new TzDBManager(TZ_CI, false);
                String tableName = TzTableProvider.Instance.GetTableName(TzTable.VAT);

                if ((err = SQLTransaction.CheckOnInputValues(inData,
                                                            tableName, 1,
                                                            new Object[]
                                                            {
                                                                "vatID", "System.Int32", 
                                                                "vatPeriodFID", "System.Int32",
                                                                "code", "System.String", 22, 1,
                                                                "description", "System.String", 80,
                                                                "accountFID", "System.Int32",
                                                                "isInclusive", "System.Boolean",
                                                                "isInputTax", "System.Boolean",
                                                                "rate", "System.Decimal",
                                                                "quote", "System.Decimal"
                                                            })) != TzCommandError.Ok)
                    return err;

                TzDataTable dtVat = new TzDataTable(TzTable.VAT, inData);
                TzDataRow tzrVAT = dtVat.Rows[0];
                TzDataRow tzrVATRate = null;
                Int32 vatId = tzrVAT.ID;
                // The rate is always written for the session period, TZ_CI.VatPeriodID. The
                // validated vatPeriodFID column of the input is not read here.
                Int32 vatPeriodID = TZ_CI.VatPeriodID;

                /*** add VATRate or add VATPeriodRule ***/
                if (vatId == -1)
                {
                    // An ID of -1 marks a new code: the row gets ID 0 and a new rate row is built
                    // from the input's rate, quote, account and input-tax values.
                    tzrVAT.ID = 0;
                    tzrVATRate = new TzDataRow(TzTable.VATRate);

                    tzrVATRate[TzVATRateFilter.rate].Value = tzrVAT[TzVATFrnFilter.rate].Value;
                    tzrVATRate[TzVATRateFilter.quote].Value = tzrVAT[TzVATFrnFilter.quote].Value;
                    tzrVATRate[TzVATRateFilter.accountID].Value = tzrVAT[TzVATFrnFilter.accountID].Value;
                    tzrVATRate[TzVATRateFilter.isInputTax].Value = tzrVAT[TzVATFrnFilter.isInputTax].Value;
                    // The new rate row takes the code's ID as it stands at this point, which is 0.
                    tzrVATRate[TzVATRateFilter.vatID].Value = tzrVAT.ID;
                    tzrVATRate[TzVATRateFilter.vatperiodID].Value = vatPeriodID;
                }
                else
                {
                    dbMan.Table = TzTable.VATRate;
                    dbMan.SelFlt = dbMan.SelFlt.All;
                    dbMan.FrnFlt = dbMan.FrnFlt.Empty;

                    dbMan.Criteria.Add(TzVATRateFilter.vatID, TzSQLOperator.EqualTo, vatId, true);
                    dbMan.Criteria.Add(TzVATRateFilter.vatperiodID, TzSQLOperator.EqualTo, vatPeriodID, true);


                    TzDataTable dtVATRateSql = null;
                    err = dbMan.dbSelect(out dtVATRateSql);
                    if (err != TzCommandError.Ok)
                        return err;

                    // An existing code must have exactly one rate row for the period. Zero or
                    // several rows return RM_VATPeriodRulenotOrMultipleExist before anything is
                    // written.
                    if (dtVATRateSql.Rows.Count != 1)
                        return TzCommandError.RM_VATPeriodRulenotOrMultipleExist;

                    tzrVATRate = dtVATRateSql.Rows[0];

                    // Only these four rate fields are updated; code, description and isInclusive
                    // stay on the VAT row, which is imported unchanged.
                    tzrVATRate[TzVATRateFilter.rate].Value = tzrVAT[TzVATFrnFilter.rate].Value;
                    tzrVATRate[TzVATRateFilter.quote].Value = tzrVAT[TzVATFrnFilter.quote].Value;
                    tzrVATRate[TzVATRateFilter.accountID].Value = tzrVAT[TzVATFrnFilter.accountID].Value;
                    tzrVATRate[TzVATRateFilter.isInputTax].Value = tzrVAT[TzVATFrnFilter.isInputTax].Value;
                }

                /******Importer******/
                DataSet dsImport = new DataSet();
                // Both rows go into one import DataSet, so the code and its rate are checked in by
                // the same Import call.
                dsImport.Tables.Add(tzrVAT.ExportToDataTable());
                dsImport.Tables.Add(tzrVATRate.ExportToDataTable());

                TzDataManager impMan = new TzDataManager(TZ_CI, true);
                err = impMan.Import(TzImportKind.CheckIn, TzFilter.EmptyFilter | TzTable.VAT | TzTable.VATRate,
                                                                            dsImport, false);
                if (err != TzCommandError.Ok)
                    return err;

                // The ID is read back from the VAT manager, because a new code was sent with ID 0.
                vatId = ((TzVATManager)impMan.GetManager(TzTable.VAT)).LastID;

                //Outtables//
                DataTable dtVATReload = null;

                dbMan.Table = TzTable.VAT;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.All;
                dbMan.Criteria.Add(TzVATFilter.vatID, TzSQLOperator.EqualTo, vatId, true);
                dbMan.Criteria.Add(TzVATFrnFilter.vatperiodID, TzSQLOperator.EqualTo, vatPeriodID, true);
                // The reload filters on both the code and the period, so only that period's rate
                // comes back.
                dbMan.SetParam(TzFieldParam.VATPeriod_vatperiodID, vatPeriodID);

                err = dbMan.dbSelect(out dtVATReload);
                if (err != TzCommandError.Ok)
                    return err;


                outData.Tables.Add(dtVATReload);

                // The cache clear is queued only after a successful import and reload.
                TZ_CI.QueueClearClientCache(false, true);

                return err;
            }

            /// <summary>
            /// Deletes the rows of the input VAT table through TzRemover and, on success, echoes
            /// those rows back in ds_out.
            /// </summary>
            internal static TzCommandError bllDelete(TzNetClient TZ_CI)
            {
                TzCommandError err = TzCommandError.TableNameInvalid;

                DataSet inData = TZ_CI.ds_in;
                DataSet outData = TZ_CI.ds_out;
                String tableName = TzTableProvider.Instance.GetTableName(TzTable.VAT);
                DataTable dtVAT = inData.Tables[tableName];
                TzRemover remover = new TzRemover(dtVAT);

                err = remover.Remove(TZ_CI, TZ_CI.ds_out);

                if (err != TzCommandError.Ok)
                    return err;

                // A copy is added because the input table already belongs to ds_in, and a
                // DataTable can belong to only one DataSet.
                outData.Tables.Add(dtVAT.Copy());


                TZ_CI.QueueClearClientCache(false, true);

                return TzCommandError.Ok;
            }

            // bllVATVerify (CMD_MD_VAT_VERIFY): die MWST-Daten des Mandanten gehen durch die Prüfungen des Imports wie bei
            // CMD_CLIENT_VERIFY (bllVerifyClient); die Tabellen Analytic, AccountCategory, Asset und AccountGroup des
            // anderen Schemas gibt es hier nicht, die Sätze der Codes stehen in VATRate
            internal static TzCommandError bllVATVerify(TzNetClient TZ_CI)
            {
                // Exports the client's VAT periods, codes, rates, accounts and currencies into an
                // in-memory DataSet and imports them again with CheckIn. Any error from the import
                // checks is returned, and on success no table is added to the output.
                TzCommandError err = TzCommandError.Ok;

                TzExportSettings tzExportSettings = new TzExportSettings();
                tzExportSettings.ExportKind = TzExportKind.All;
                tzExportSettings.TableFilter = TzFilter.EmptyFilter |
                                                TzTable.VATPeriod | 
                                                TzTable.VAT | TzTable.VATRate |
                                                TzTable.Account | TzTable.Currency;
                tzExportSettings.SystemDataState = System.Windows.Forms.CheckState.Indeterminate; // All: die Tabellen des Filters

                TzDataManager dataMan = new TzDataManager(TZ_CI, false);
                dataMan.withValidation = false;
                dataMan.clientID = TZ_CI.ClientID;
                // The manager's system data state is set to the same Indeterminate value as the
                // export settings.
                dataMan.systemDataState = CheckState.Indeterminate;
                // Cancel makes the first import error end the run and come back as the result.
                dataMan.errHandling = TzDataManager.ErrorHandling.Cancel;

                // The DataSet exists only inside the using block and is disposed on every return
                // path, including the early error returns.
                using (DataSet dsMandantData = new DataSet())
                {
                    err = dataMan.Export(tzExportSettings, dsMandantData);
                    if (err != TzCommandError.Ok)
                        return err;

                    err = dataMan.Import(TzImportKind.CheckIn, tzExportSettings.TableFilter, dsMandantData, false);
                    if (err != TzCommandError.Ok)
                        return err;
                }
                return err;
            }
        }
    }
}
