using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex.Action.Reports.VAT;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using JalraRex.Action.SQL;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Der ältere Weg der MWST-Kontrolle (TzVATControlReport.GetDataMember im Debug-Modus des Clients), aus
    /// TzVATControlReport.cs hierher verschoben: er liest die Buchungen mit Spalten eines anderen Schemas (MWST vor und nach
    /// der Buchung preVat*/postVat*, Zahldaten postingPayDate/invoicePayDate, Periode periodFID, TZ_CI.isVATSwissRounded)
    /// und ist nicht im Build; der gebaute Weg rechnet mit VatControlReportCalculator.
    /// </summary>
    internal partial class TzVATControlReport
    {
        internal TzCommandError GetDataMemberOldApproach(TzNetClient TZ_CI)
        {
            TzCommandError Error = TzCommandError.cmdError_Invalid;
            TzDBManager db = new TzDBManager(TZ_CI, false);
            TzDataTable data = null;

            //read client's settings
            db.Table = TzTable.Client;
            db.SelFlt = db.SelFlt.Empty | TzClientFilter.vatNonStopPayment;
            db.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            Error = db.dbSelect(out data);
            if (Error != TzCommandError.cmdError_None) return Error;
            Boolean vatNonStopPayment = data.Rows[0][TzClientFilter.vatNonStopPayment].BooleanValue;


            //read vats
            DataTable dtVats = null;
            db.Table = TzTable.Vat;
            db.SelFlt = db.SelFlt.Empty | TzVATFilter.ID | TzVATFilter.code;
            db.FrnFlt = db.FrnFlt.Empty | TzVATFrnFilter.clientFID | TzVATFrnFilter.isInputTax | TzVATFrnFilter.rate | TzVATFrnFilter.quote;
            db.Criteria.Add(TzVATFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            db.Criteria.Add(TzVATFrnFilter.periodFID, TzSQLOperator.EqualTo, TZ_CI.VatPeriodID);
            db.Order.Add(TzVATFilter.code);
            Error = db.dbSelect(out dtVats);
            if (Error != TzCommandError.cmdError_None) return Error;

            //read currencies
            DataTable dtCurrencies = null;
            db.Table = TzTable.Currency;
            db.SelFlt = db.SelFlt.Empty | TzCurrencyFilter.ID | TzCurrencyFilter.code | TzCurrencyFilter.unit;
            db.Criteria.Add(TzCurrencyFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            Error = db.dbSelect(out dtCurrencies);
            if (Error != TzCommandError.cmdError_None) return Error;

            //II) read postings
            List<int> vatIDs = new List<int>();
            foreach (DataRow drv in dtVats.Rows)
            {
                if (!vatIDs.Contains((int)drv["vatID"]))
                    vatIDs.Add((int)drv["vatID"]);
            }

            DateTime dateFrom = (DateTime)m_reportFilter.Rows[0]["dateFrom"];
            DateTime dateUntil = (DateTime)m_reportFilter.Rows[0]["dateUntil"];
            Boolean withDetails = !Convert.IsDBNull(m_reportFilter.Rows[0]["withDetails"]) && (Boolean)m_reportFilter.Rows[0]["withDetails"];

            //I) create VatControl report datamember
            m_dataMember = new DataTable("VATControl");
            m_dataMember.Columns.Add("accountCode", typeof(string));
            m_dataMember.Columns.Add("accountName", typeof(string));
            m_dataMember.Columns.Add("vatRel", typeof(int));
            m_dataMember.Columns.Add("accountRel", typeof(int));
            m_dataMember.Columns.Add("vatCode", typeof(string));
            m_dataMember.Columns.Add("vatPercent", typeof(decimal));
            m_dataMember.Columns.Add("vatQuote", typeof(decimal));
            m_dataMember.Columns.Add("amount", typeof(decimal));
            m_dataMember.Columns.Add("vatAmount", typeof(decimal));
            m_dataMember.Columns.Add("currencyCode", typeof(string));
            m_dataMember.Columns.Add("exchangeRate", typeof(decimal));
            m_dataMember.Columns.Add("vatCalculatedAmount", typeof(decimal));
            m_dataMember.Columns.Add("difference", typeof(decimal));
            m_dataMember.Columns.Add("fcAmount", typeof(decimal));
            m_dataMember.Columns.Add("vatFcAmount", typeof(decimal));
            m_dataMember.Columns.Add("vatCalculatedFcAmount", typeof(decimal));
            m_dataMember.Columns.Add("fcDifference", typeof(decimal));
            m_dataMember.Columns.Add("isInputTax", typeof(Boolean));

            TzFilter postingSelFilter = TzFilter.EmptyFilter | TzPostingFilter.accountFID | TzPostingFilter.accountFID | TzPostingFilter.preVatFID | TzPostingFilter.docNum | TzPostingFilter.text | TzPostingFilter.date | TzPostingFilter.preVatAmount | TzPostingFilter.postVatAmount | TzPostingFilter.postVatFID | TzPostingFilter.fcAmount | TzPostingFilter.num | TzPostingFilter.invoiceFID | TzPostingFilter.isDebit | TzPostingFilter.currencyRate;
            TzFilter postingFrnFilter = TzFilter.EmptyFilter | TzPostingFrnFilter.vatPostFID | TzPostingFrnFilter.preVatCode | TzPostingFrnFilter.preVatQuote | TzPostingFrnFilter.date | TzPostingFrnFilter.preVatRate | TzPostingFrnFilter.currencyCode |
                TzPostingFrnFilter.postVatCode | TzPostingFrnFilter.invoiceNum | TzPostingFrnFilter.postVatQuote | TzPostingFrnFilter.postVatRate | TzPostingFrnFilter.invoicePersonRoleFID | TzPostingFrnFilter.currencyFID;
            if (vatNonStopPayment)
                postingFrnFilter |= TzPostingFrnFilter.postingPayDate | TzPostingFrnFilter.invoicePayed | TzPostingFrnFilter.invoicePayDate | TzPostingFrnFilter.invoicePeriodBalance | TzPostingFrnFilter.invoiceAmount;

            TzDataRow drPosting = new TzDataRow(TzTable.Posting);
            DataTable dtPosting = drPosting.CreateTableSchema(TzFilter.EmptyFilter | postingSelFilter | postingFrnFilter);
            dtPosting.Columns.Add("vatAmountCalculated", typeof(decimal));
            dtPosting.Columns.Add("postVatFcCalculated", typeof(decimal));

            TzDBDataViewManager dvManager = null;
            Error = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PostingFilterView, ref dvManager);
            if (Error != TzCommandError.cmdError_None) return Error;

            TzDataTable dtCurrFY = null;
            db.Table = TzTable.FiscalYear;
            db.TopValue = 1;
            db.SelFlt = db.SelFlt.Empty | TzFiscalYearFilter.toDate;
            db.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            db.Order.Add(TzFiscalYearFilter.toDate, SortOrder.Ascending);
            Error = db.dbSelect(out dtCurrFY);
            if (Error != TzCommandError.cmdError_None) return Error;

            DataTable dtData = null, dtFYs = null;
            db.Table = TzTable.FiscalYear;
            db.SelFlt = db.SelFlt.Empty | TzFiscalYearFilter.ID;
            db.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            db.Order.Add(TzFiscalYearFilter.toDate, SortOrder.Ascending);
            Error = db.dbSelect(out dtFYs);
            if (Error != TzCommandError.cmdError_None) return Error;

            //read postings
            db.Reset();
            db.Table = TzTable.Posting;
            dvManager.FillDBManagerCriteria(db);
            db.SelFlt = db.SelFlt.Empty | postingSelFilter;
            db.FrnFlt = db.FrnFlt.Empty | postingFrnFilter;
            db.Criteria.Add(TzPostingFilter.preVatFID, TzSQLOperator.IsIN, vatIDs);
            db.Criteria.Add(TzPostingFrnFilter.periodFID, TzSQLOperator.IsIN, SQLTransaction.TableColumnToArray(dtFYs, TzFiscalYearFilter.ID));
            if (!vatNonStopPayment)
            {
                db.Criteria.Add(TzPostingFrnFilter.date, TzSQLOperator.GreaterEqual, dateFrom);
                db.Criteria.Add(TzPostingFrnFilter.date, TzSQLOperator.LessEqual, dateUntil);
            }
            else
            {
                db.Criteria.BeginGroup();
                db.Criteria.BeginGroup();
                db.Criteria.Add(TzPostingFrnFilter.date, TzSQLOperator.GreaterEqual, dateFrom);
                db.Criteria.Add(TzPostingFrnFilter.date, TzSQLOperator.LessEqual, dateUntil);
                db.Criteria.BeginGroup();
                db.Criteria.Add(TzPostingFrnFilter.postingPayDate, TzSQLOperator.EqualTo, 0);
                db.Criteria.GroupOperator(TzSQLGroupOperator.kGroupOr);
                db.Criteria.Add(TzPostingFrnFilter.postingPayDate, TzSQLOperator.NotEqual, TzPostingFrnFilter.invoiceAmount);
                db.Criteria.EndGroup();
                db.Criteria.EndGroup();
                db.Criteria.GroupOperator(TzSQLGroupOperator.kGroupOr);
                db.Criteria.Add(TzPostingFrnFilter.invoicePayDate, TzSQLOperator.NotEqual, TzPostingFrnFilter.invoiceAmount);
                db.Criteria.EndGroup();
            }

            db.Order.Reset();
            db.SetParam(TzFieldParam.StaticDate1, dateUntil);
            db.SetParam(TzFieldParam.StaticDate2, dateFrom);
            db.SetParam(TzFieldParam.StaticDate3, dateUntil);
            Error = db.dbSelect(out dtData);
            if (Error != TzCommandError.cmdError_None) return Error;

            //3)add vat and account relations
            if (vatNonStopPayment)
            {
                dtData.Columns.Remove("invoiceCustomBalance");
                dtData.Columns.Remove("invoicePeriodBalance");
                dtData.Columns["invoiceCustomBalanceNoValuation"].ColumnName = "invoiceCustomBalance";
                dtData.Columns["invoicePeriodBalanceNoValuation"].ColumnName = "invoicePeriodBalance";
            }

            Dictionary<int, List<TzDataRow>> frnfyPosting = null;
            foreach (DataRow drVat in dtVats.Rows)
            {
                int vatID = (int)drVat["vatID"];
                Boolean isInputTax = (Boolean)drVat["isInputTax"];
                Dictionary<int, Dictionary<decimal, DataRow>> acctivatDic = new Dictionary<int, Dictionary<decimal, DataRow>>();
                Dictionary<int, DataRow> accIDcurrDic = new Dictionary<int, DataRow>();
                DataRow dmDr = null;

                //1)recompute fc amounts and vat amount 
                if (vatNonStopPayment)
                {
                    DateTime currFYfrom = dtCurrFY.Rows[0][TzFiscalYearFilter.toDate].DateValue;

                    //compute total amount
                    if (frnfyPosting == null)
                    {
                        frnfyPosting = new Dictionary<int, List<TzDataRow>>();
                        TzDataTable dtFyPosting = null;
                        db.Table = TzTable.Posting;
                        db.SelFlt = db.SelFlt =
                            db.SelFlt.Empty | postingSelFilter;
                        db.FrnFlt = db.FrnFlt.Empty |
                            postingFrnFilter |
                            TzPostingFrnFilter.vatTotalAmount |
                            TzPostingFrnFilter.vatTotalFcAmount |
                            TzPostingFrnFilter.invoiceCustomBalance |
                            TzPostingFrnFilter.invoiceText |
                            TzPostingFrnFilter.invoiceDate |
                            TzPostingFrnFilter.invoicePersonRoleFID |
                            TzPostingFrnFilter.preVatFID | TzPostingFrnFilter.currencyCode;
                        db.Criteria.Add(TzPostingFrnFilter.date, TzSQLOperator.GreaterEqual, dateFrom);
                        db.Criteria.Add(TzPostingFrnFilter.date, TzSQLOperator.LessEqual, dateUntil);
                        db.Criteria.Add(TzPostingFrnFilter.invoiceDate, TzSQLOperator.GreaterThan, currFYfrom);
                        db.Criteria.Add(TzPostingFilter.invoiceFID, TzSQLOperator.NotEqual, Guid.Empty);
                        db.Criteria.Add(TzPostingFrnFilter.invoicePayDate, TzSQLOperator.NotEqual, TzPostingFrnFilter.invoiceAmount);
                        db.Criteria.Add(TzPostingFrnFilter.preVatFID, TzSQLOperator.IsIN, vatIDs);
                        db.Criteria.Add(TzPostingFrnFilter.isCancelled, TzSQLOperator.EqualTo, false);
                        db.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
                        db.SetParam(TzFieldParam.StaticDate1, dateUntil);
                        db.SetParam(TzFieldParam.StaticDate2, dateFrom);
                        db.SetParam(TzFieldParam.StaticDate3, dateUntil);
                        db.Order.Add(TzPostingFilter.invoiceFID);
                        Error = db.dbSelectDistinct(out dtFyPosting);
                        if (Error != TzCommandError.cmdError_None) return Error;
                        foreach (TzDataRow drFypost in dtFyPosting.Rows)
                        {
                            if (!frnfyPosting.ContainsKey(drFypost[TzPostingFrnFilter.preVatFID].IntValue))
                                frnfyPosting.Add(drFypost[TzPostingFrnFilter.preVatFID].IntValue, new List<TzDataRow>());
                            frnfyPosting[drFypost[TzPostingFrnFilter.preVatFID].IntValue].Add(drFypost);
                        }
                    }

                    decimal preVatYear = (decimal)drVat["rate"];
                    decimal preVatQuote = (decimal)drVat["quote"];
                    string preVatCode = drVat["code"].ToString();

                    Guid guid = Guid.Empty;
                    List<TzDataRow> drFyPosting = new List<TzDataRow>();
                    if (frnfyPosting.ContainsKey(vatID))
                        drFyPosting = frnfyPosting[vatID];

                    foreach (TzDataRow drFyPosting2 in drFyPosting)
                    {
                        if (guid != drFyPosting2[TzPostingFilter.invoiceFID].GuidValue)
                        {
                            //create rows for vatID of preVatYear
                            guid = drFyPosting2[TzPostingFilter.invoiceFID].GuidValue;
                            DataRow ndrFY = dtData.NewRow();
                            ndrFY["accountFID"] = -1;
                            ndrFY["accountCode"] = string.Empty;
                            ndrFY["invoiceNum"] = drFyPosting2[TzPostingFrnFilter.invoiceNum].Value;
                            ndrFY["text"] = drFyPosting2[TzPostingFrnFilter.invoiceText].Value;
                            ndrFY["currencyCode"] = drFyPosting2[TzPostingFrnFilter.currencyCode].Value;
                            ndrFY["currencyFID"] = drFyPosting2[TzPostingFrnFilter.currencyFID].Value;
                            ndrFY["exchangeRate"] = drFyPosting2[TzPostingFilter.currencyRate].Value;
                            ndrFY["vatFID"] = vatID;
                            ndrFY["docDate"] = drFyPosting2[TzPostingFrnFilter.invoiceDate].DateValue;
                            ndrFY["invoiceAmount"] = drFyPosting2[TzPostingFrnFilter.invoiceAmount].Value;
                            ndrFY["invoicePeriodBalance"] = drFyPosting2[TzPostingFrnFilter.invoicePeriodBalance].Value;
                            decimal Amount = drFyPosting2[TzPostingFrnFilter.invoiceAmount].DecimalValue;
                            decimal FcAmount = drFyPosting2[TzPostingFrnFilter.invoiceCustomBalance].DecimalValue;
                            decimal VatAmount = 0, VatFcAmount = 0;
                            if (preVatYear == 100)
                            {
                                VatAmount = Amount;
                                VatFcAmount = FcAmount;
                            }
                            else
                            {
                                TzFormat.CalcVATAmount(Amount, preVatYear, preVatQuote, true, TZ_CI.isVATSwissRounded, ref Amount, ref VatAmount);
                                TzFormat.CalcVATAmount(FcAmount, preVatYear, preVatQuote, true, TZ_CI.isVATSwissRounded, ref FcAmount, ref VatFcAmount);
                            }
                            ndrFY["amount"] = Amount;
                            ndrFY["fcAmount"] = FcAmount;
                            ndrFY["vatFcAmount"] = VatFcAmount;
                            ndrFY["vatAmount"] = VatAmount;
                            ndrFY["vatPercent"] = preVatYear;
                            ndrFY["vatQuote"] = preVatQuote;
                            ndrFY["vatCode"] = preVatCode;
                            ndrFY["isDebit"] = drFyPosting2[TzPostingFrnFilter.invoicePersonRoleFID].IntValue != (int)TzPersonRole.Supplier;
                            dtData.Rows.InsertAt(ndrFY, 0);
                        }
                    }
                }

                //3)inspect all postings
                DataRow[] drPost = dtData.Select("vatFID = " + vatID.ToString(), "accountCode, docDate, docNum");
                int accIDcount = 1;
                foreach (DataRow drp in drPost)
                {
                    if (vatNonStopPayment && !Convert.IsDBNull(drp["invoiceAmount"]))
                    {
                        if ((DateTime)drp["docDate"] < dateFrom || (DateTime)drp["docDate"] > dateUntil)
                        {
                            if ((decimal)drp["invoiceAmount"] != 0m && (decimal)drp["invoicePeriodBalance"] != 0m && (decimal)drp["invoicePeriodBalance"] != (decimal)drp["invoiceAmount"])
                            {
                                decimal ratio = 1m - ((decimal)drp["invoicePeriodBalance"] / (decimal)drp["invoiceAmount"]);
                                drp["amount"] = ratio * (decimal)drp["amount"];
                                drp["vatAmount"] = ratio * (decimal)drp["vatAmount"];
                                drp["fcAmount"] = ratio * (decimal)drp["fcAmount"];
                                drp["vatFcAmount"] = ratio * (decimal)drp["vatFcAmount"];
                            }
                        }
                        else
                        {
                            if ((decimal)drp["invoiceAmount"] != 0m && (decimal)drp["invoiceCustomBalance"] != 0m && (decimal)drp["invoiceCustomBalance"] != (decimal)drp["invoiceAmount"])
                            {
                                decimal ratio = 1m - ((decimal)drp["invoiceCustomBalance"] / (decimal)drp["invoiceAmount"]);
                                drp["amount"] = ratio * (decimal)drp["amount"];
                                drp["vatAmount"] = ratio * (decimal)drp["vatAmount"];
                                drp["fcAmount"] = ratio * (decimal)drp["fcAmount"];
                                drp["vatFcAmount"] = ratio * (decimal)drp["vatFcAmount"];
                            }
                        }
                    }

                    if (
                      !acctivatDic.ContainsKey((int)drp["accountFID"]) ||
                      !acctivatDic[(int)drp["accountFID"]].ContainsKey((decimal)drp["vatPercent"])
                      )
                    {
                        Dictionary<decimal, DataRow> accDic;
                        if (!acctivatDic.TryGetValue((int)drp["accountFID"], out accDic))
                        {
                            accDic = new Dictionary<decimal, DataRow>();
                            acctivatDic.Add((int)drp["accountFID"], accDic);
                        }

                        dmDr = m_dataMember.NewRow();
                        dmDr["accountCode"] = drp["accountCode"];
                        dmDr["accountName"] = drp["accountName"];
                        dmDr["vatCode"] = drVat["code"];
                        dmDr["vatPercent"] = drp["vatPercent"];
                        dmDr["vatQuote"] = drp["vatQuote"];
                        dmDr["vatRel"] = drp["vatFID"];
                        dmDr["currencyCode"] = drp["currencyCode"];
                        dmDr["exchangeRate"] = 1;
                        dmDr["amount"] = 0;
                        dmDr["vatAmount"] = 0;
                        dmDr["vatCalculatedAmount"] = 0;
                        dmDr["fcAmount"] = 0;
                        dmDr["vatFcAmount"] = 0;
                        dmDr["vatCalculatedFcAmount"] = 0;
                        dmDr["isInputTax"] = isInputTax;

                        accDic.Add((decimal)drp["vatPercent"], dmDr);
                        drp["accountFID"] = accIDcount++;
                        dmDr["accountRel"] = drp["accountFID"];

                        //I)create for each account a set of vatpercent dmRows
                        if (!accIDcurrDic.ContainsKey((int)drp["accountFID"]))
                            accIDcurrDic.Add((int)drp["accountFID"], dtCurrencies.Select("currencyID = " + drp["currencyFID"]?.ToString())[0]);
                        m_dataMember.Rows.Add(dmDr);
                    }
                    else
                    {
                        dmDr = acctivatDic[(int)drp["accountFID"]][(decimal)drp["vatPercent"]];
                        drp["accountFID"] = dmDr["accountRel"];
                    }

                    //Assuming incoming: vatable preVatAmount = - (postVatAmount+ vatAmount)
                    int sign = 1;
                    if (Convert.ToBoolean(drp["isDebit"]))
                        sign = -1;
                    if (isInputTax)
                        sign = -1 * sign;

                    dmDr["amount"] = (decimal)dmDr["amount"] + (decimal)drp["amount"] * sign;
                    dmDr["vatAmount"] = decimal.Round((decimal)dmDr["vatAmount"] + (decimal)drp["vatAmount"] * sign, 2);
                    dmDr["fcAmount"] = (decimal)dmDr["fcAmount"] + (decimal)drp["fcAmount"] * sign;
                    dmDr["vatFcAmount"] = decimal.Round((decimal)dmDr["vatFcAmount"] + (decimal)drp["vatFcAmount"] * sign, 2);

                    decimal calcAmount = (decimal)drp["amount"] * sign;
                    decimal calcVatAmount = 0;
                    calcVatAmount = TzFormat.CalcVATAmount(calcAmount, (decimal)drp["vatPercent"], (decimal)drp["vatQuote"],
                      false, ref calcAmount, ref calcVatAmount);
                    dmDr["vatCalculatedAmount"] = (decimal)dmDr["vatCalculatedAmount"] + decimal.Round(calcVatAmount, 2);

                    //calculate fy Amounts
                    decimal calcFcAmount = (decimal)drp["fcAmount"] * sign;
                    decimal calcFcVatAmount = 0;
                    calcFcVatAmount = TzFormat.CalcVATAmount(calcFcAmount, (decimal)drp["vatPercent"], (decimal)drp["vatQuote"],
                      false, ref calcFcAmount, ref calcFcVatAmount);
                    dmDr["vatCalculatedFcAmount"] = (decimal)dmDr["vatCalculatedFcAmount"] + decimal.Round(calcFcVatAmount, 2);

                    decimal exchangeRateUnit = 1;
                    dmDr["exchangeRate"] = TzFormat.CalcRate((decimal)dmDr["amount"], (decimal)dmDr["fcAmount"],
                      (decimal)accIDcurrDic[(int)drp["accountFID"]]["unit"], ref exchangeRateUnit);

                    if (withDetails)
                    {
                        dtPosting.ImportRow(drp);
                        decimal Amount = (decimal)drp["amount"];
                        decimal VatAmount = 0;
                        VatAmount = TzFormat.CalcVATAmount(Amount, (decimal)drp["vatPercent"], (decimal)drp["vatQuote"],
                          false, ref Amount, ref VatAmount);
                        dtPosting.Rows[dtPosting.Rows.Count - 1]["vatAmountCalculated"] = decimal.Round((decimal)VatAmount, 2);

                        decimal FcAmount = (decimal)drp["FcAmount"];
                        decimal FcVatAmount = 0;
                        FcVatAmount = TzFormat.CalcVATAmount(FcAmount, (decimal)drp["vatPercent"], (decimal)drp["vatQuote"],
                          false, ref FcAmount, ref FcVatAmount);
                        dtPosting.Rows[dtPosting.Rows.Count - 1]["postVatFcCalculated"] = decimal.Round((decimal)FcVatAmount, 2);
                    }
                }
            }

            //3)calculate vat A-V difference
            foreach (DataRow drdm in m_dataMember.Rows)
            {
                drdm["difference"] = (decimal)drdm["vatCalculatedAmount"] - (decimal)drdm["vatAmount"];
                drdm["fcDifference"] = (decimal)drdm["vatCalculatedFcAmount"] - (decimal)drdm["vatFcAmount"];
            }

            dtPosting.Columns["personRoleFID"].ColumnName = "personRole";
            dtPosting.Columns["vatFID"].ColumnName = "vatRel";
            dtPosting.Columns["accountFID"].ColumnName = "accountRel";

            AddRelation(m_dataMember.Columns["vatRel"], dtPosting.Columns["vatRel"]);
            AddRelation(m_dataMember.Columns["accountRel"], dtPosting.Columns["accountRel"]);
            AddOutReportTable(TZ_CI, dtPosting);

            return TzCommandError.cmdError_None;
        }
    }
}
