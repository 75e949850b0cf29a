using System;
using System.Collections;
using System.Data;
using JalraRex.XmlReports;
using combit.ListLabel28;
using combit.ListLabel28.DataProviders;
using IxtaVik.Misc;
using IxtaVik;

namespace JalraRex
{
   internal class TzAdivceSettlementReport : TzOrderReportBase
   {
      internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
      {
         TzCommandError er = base.CreateFilter(TZ_CI);
         if (er != 0)
            return er;
         m_reportFilter.Columns.Add("combineRoterES", typeof(bool));
         m_reportFilter.Columns.Add("combineFremdwahrung", typeof(bool));
         m_reportFilter.Columns.Add("combineIBAN", typeof(bool));
         m_reportFilter.Columns.Add("isLeftPosition", typeof(bool));

         // Setting calculated values
         m_reportFilter.Rows[0]["isLeftPosition"] = true;
         m_reportFilter.Rows[0]["combineRoterES"] = false;
         m_reportFilter.Rows[0]["combineFremdwahrung"] = false;
         m_reportFilter.Rows[0]["combineIBAN"] = false;

         return er;
      }

      internal override TzReportType Type { get { return TzReportType.PayablesAdviceForSettlement; } }

      internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
      {
         TzCommandError er = TzCommandError.General; ;

         TzDBManager m = new TzDBManager(TZ_CI, TzTable.Payment);
         m.Criteria.Add(TzPaymentFrnFilter.FiscalYearID, TzSQLOperator.Equal,TZ_CI.FiscalYearID, true);
         m.Criteria.Add(TzPaymentFrnFilter.IsCreditNote, TzSQLOperator.Equal, false, true);
         TzDBDataViewManager dvm = null;
         er = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PayablesPaymentRuns, ref dvm);
         if (er != 0)
            return er;

         // Gewünschte Zahlungen werden auch nach Vernichtung unterstützt
         // Filter per Hand undokumentiert gesetzt => TZAZ 22141 temporär so gelöst
         object confirmedFilterValue = (dvm as TzPayablesPaymentRunsDVManager).Confirmed.SingleValue;
         (dvm as TzPayablesPaymentRunsDVManager).Confirmed.SingleValue = null;

         if ((bool)FilterRow["onlyNotConfirmed"]) {
            (dvm as TzPayablesPaymentRunsDVManager).Confirmed.SingleValue = false;
         }

         er = dvm.FillDBManagerCriteria(m);
         if (er != 0)
            return er;

         // Check if payment is specified
         Guid loid = (Guid)m_reportFilter.Rows[0]["paymentFID"];
         if (loid == Guid.Empty)
         {
            er = dvm.FillDBManager(m, false);
            if (er != 0)
               return er;
         }
         else
         {
            m.Criteria.Add(TzPaymentFilter.ID, TzSQLOperator.Equal, loid, true);
         }

         m.SelFlt = m.SelFlt.All;
         m.FrnFlt = m.FrnFlt.All;
         DataTable payments = null;
         er = dvm.FillDBTable(m, ref payments);
         if (er != 0)
            return er;

         // reset
         (dvm as TzPayablesPaymentRunsDVManager).Confirmed.SingleValue = confirmedFilterValue;

         OnPayment.CreateSpecialPaymentDetailSchema().Columns.Add("paymentID", typeof(Guid));

         // copy structure of already selected Paymentdetails , ADD detailRel
         DataTable details = new TzDataRow(TzTable.PaymentDetail).ExportToFullDataTable();
         details.Rows.Clear(); // only the schema is needed
         DataTable org_details = details.Clone();
         org_details.Columns.Add("detailRel", typeof(Guid));
         details = null;
         m.Table = TzTable.PaymentDetail;
         m.SelFlt = m.SelFlt.All;
         m.FrnFlt = m.FrnFlt.Empty
            | TzPostingFrnFilter.InvoiceFID
            | TzPostingFrnFilter.InvoiceDate
            | TzPostingFrnFilter.InvoiceNum
            | TzPostingFrnFilter.InvoiceText
            | TzPostingFrnFilter.ReferenceNum
            | TzPostingFrnFilter.CreditNoteFID
            | TzPostingFrnFilter.NominalPeriodFID
            | TzPostingFrnFilter.PayAmount
            | TzPostingFrnFilter.PaymentRate
            | TzPostingFrnFilter.CurrencyUnit
            | TzPostingFrnFilter.PlusMinus
            | TzPostingFrnFilter.Sym
            | TzPostingFrnFilter.ToPay
            | TzPostingFrnFilter.ToPayKC
            | TzPostingFrnFilter.Discount
            | TzPostingFrnFilter.Difference
            | TzPostingFrnFilter.Balance
            | TzPostingFrnFilter.PaymentNum
            | TzPostingFrnFilter.ValueDate
            | TzPostingFrnFilter.AccNum
            | TzPostingFrnFilter.CostCentreNum
            | TzPostingFrnFilter.Income
            | TzPostingFrnFilter.IsCreditNote
            | TzPostingFrnFilter.IsPrepayment
            | TzPostingFrnFilter.NominalPeriod
            | TzPostingFrnFilter.Outgoings
            | TzPostingFrnFilter.Prepayment
            | TzPostingFrnFilter.ShowInNominalPeriod
            | TzPostingFrnFilter.ValueDateEVA
            | TzPostingFrnFilter.WriteOff
            | TzPostingFrnFilter.WriteOffKC
            | TzPostingFrnFilter.PlaceNum
            | TzPostingFrnFilter.InvoiceDelayDays
            | TzPostingFrnFilter.ToPayBalanceFC
            | TzPostingFrnFilter.ToPayBalance
            | TzPostingFrnFilter.Terms
            | TzPostingFrnFilter.InvoiceInfo
            | TzPostingFrnFilter.PaymentDiffAA
            | TzPostingFrnFilter.WriteOffAA
            | TzPostingFrnFilter.BookCredit
            | TzPostingFrnFilter.Cox_Amount1
            | TzPostingFrnFilter.Cox_Amount2
            | TzPostingFrnFilter.Cox_AmountTotal
            | TzPostingFrnFilter.Cox_Rate1
            | TzPostingFrnFilter.Cox_Rate2
            | TzPostingFrnFilter.RoundingDiffAA
            | TzPostingFrnFilter.Cox_Currency1
            | TzPostingFrnFilter.Cox_Currency2
            | TzPostingFrnFilter.Cox_Currency3
            | TzPostingFrnFilter.PriceQty
            | TzPostingFrnFilter.FreeInvoiceNum
            | TzPostingFrnFilter.HasTaxCode
            | TzPostingFrnFilter.PriceQtyUnit
            | TzPostingFrnFilter.DraftNum
            | TzPostingFrnFilter.DraftDate
            | TzPostingFrnFilter.EntryNum
            | TzPostingFrnFilter.DeliveryNum
            | TzPostingFrnFilter.DetailLine
            | TzPostingFrnFilter.FiscalYearID
            | TzPostingFrnFilter.PartyFID
            | TzPostingFrnFilter.PartyPlusMinus
            | TzPostingFrnFilter.PartyPayAmount
            | TzPostingFrnFilter.PayMethodFID
            | TzPostingFrnFilter.PartyNum;

         if (payments.Rows.Count > 0)
            m.Criteria.Add(TzPostingFilter.PaymentFID, TzSQLOperator.EqualAny, SQLTransaction.TableColumnToArray(payments, "paymentID"), true);
         else
            m.Criteria.Add(TzPostingFilter.PaymentFID, TzSQLOperator.Equal, Guid.Empty, true);

         m.Criteria.Add(TzPostingFrnFilter.IsPrepayment, TzSQLOperator.Equal, false, true);

         er = m.dbSelect(out details);
         if (er != 0)
            return er;
         DataRow[] sortedTable = payments.Select("", "docDate"); 
         DateTime inv_date = DateTime.MinValue.Date;
         DataTable invoice = null;

         // Using an ArrayList of uniqueValues, so that we allways have the same order of the partyRel
         // for providing the  Data.Relations of partyDetails -> payment -> party to List & Label 
         ArrayList uniqueValues = new ArrayList();
         foreach (DataRow block in details.Rows)
         {
            if (Convert.IsDBNull(block["partyFID"]) || (int)block["partyFID"] == -1) continue;
            if (!uniqueValues.Contains((int.Parse(block["partyFID"].ToString()))))
               uniqueValues.Add((int)block["partyFID"]);
         }

         DataTable parties = null;
         m.Table = TzTable.Party;
         m.SelFlt = m.SelFlt.All;
         m.FrnFlt = m.FrnFlt.Empty
            | TzPartyFrnFilter.PayCode
            | TzPartyFrnFilter.CurrencyName;

         // Set Filter to get needed parties 
         if (uniqueValues.Count > 0)
            m.Criteria.Add(TzPartyFilter.ID, TzSQLOperator.EqualAny, uniqueValues, true);
         else
            m.Criteria.Add(TzPartyFilter.ID, TzSQLOperator.Equal, -1, true);

         er = m.dbSelect(out parties);
         if (er != 0)
            return er;

         // First Create new table PaymentParty which is similar to Party but contains payment-data
         // to have the possibility create a relation on a report
         m_dataMember = new DataTable("PaymentParty");
         m_dataMember.Columns.Add("paymentRel", typeof(Guid));
         m_dataMember.Columns.Add("paymentNum", typeof(int));
         m_dataMember.Columns.Add("paymentDate", typeof(DateTime));
         // Copy all columnnames from partyDataMember
         foreach (DataColumn partyDM_columns in parties.Columns)
         {
            m_dataMember.Columns.Add(partyDM_columns.ColumnName, partyDM_columns.DataType);
         }
         // Replace the columnname "partyID" to "partyRel"
         m_dataMember.Columns["partyID"].ColumnName = "partyRel";

         // Create table for payment details added to payment adn party
         DataTable pmtDetailDataMember = new DataTable("PaymentPartyDetail");
         pmtDetailDataMember.Columns.Add("paymentRel", typeof(Guid));
         pmtDetailDataMember.Columns.Add("partyRel", typeof(int));
         pmtDetailDataMember.Columns.Add("invoiceText", typeof(String));
         pmtDetailDataMember.Columns.Add("payAmount", typeof(decimal));
         pmtDetailDataMember.Columns.Add("paymentRate", typeof(decimal));
         pmtDetailDataMember.Columns.Add("currencyUnit", typeof(decimal));
         pmtDetailDataMember.Columns.Add("toPay", typeof(decimal));
         pmtDetailDataMember.Columns.Add("toPayKC", typeof(decimal));
         pmtDetailDataMember.Columns.Add("writeOff", typeof(decimal));
         pmtDetailDataMember.Columns.Add("discount", typeof(decimal));
         pmtDetailDataMember.Columns.Add("writeOffKC", typeof(decimal));
         pmtDetailDataMember.Columns.Add("discountKC", typeof(decimal));
         pmtDetailDataMember.Columns.Add("difference", typeof(decimal));
         pmtDetailDataMember.Columns.Add("balance", typeof(decimal));
         pmtDetailDataMember.Columns.Add("balanceFC", typeof(decimal));
         pmtDetailDataMember.Columns.Add("isCreditNote",typeof(bool));
         pmtDetailDataMember.Columns.Add("invoiceNum", typeof(int));
         pmtDetailDataMember.Columns.Add("freeInvoiceNum", typeof(string));
         pmtDetailDataMember.Columns.Add("currencyCode", typeof(string));
         pmtDetailDataMember.Columns.Add("invoiceDate", typeof(DateTime));

         foreach (DataRow payment in sortedTable)
         {
            if (invoice == null || ((DateTime)payment["docDate"]).Date != inv_date)
            {
               inv_date = (DateTime)payment["docDate"];
               inv_date = inv_date.Date;
               ArrayList invids = new ArrayList();
               foreach (DataRow row in details.Rows)
               {
                  DateTime date = (DateTime)row["docDate"];
                  if (date.Date == inv_date // all details of the same day
                     && (Guid)row["invoiceFID"] != Guid.Empty // only details with an invoice
                     && !invids.Contains((Guid)row["invoiceFID"])) // unique
                     invids.Add((Guid)row["invoiceFID"]);
               }

               m.Table = TzTable.Invoice;
               m.SelFlt = m.SelFlt.Empty | TzInvoiceFilter.ID | TzInvoiceFilter.Day;
               m.FrnFlt = m.FrnFlt.Empty
                  | TzInvoiceFrnFilter.InvoiceDate
                  | TzInvoiceFrnFilter.InvoiceNum
                  | TzInvoiceFrnFilter.EntryNum
                  | TzInvoiceFrnFilter.DraftNum
                  | TzInvoiceFrnFilter.DespStampDate
                  | TzInvoiceFrnFilter.FreeInvoiceNum;

               m.Criteria.Add(TzInvoiceFilter.ID, TzSQLOperator.EqualAny, invids, true);
               m.SetParam(TzFieldParam.Date, inv_date);
               m.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
               er = m.dbSelect(out invoice);
               if (er != 0)
                  return er;
            }

            DataTable loc_o_details = null;
            er = OnPayment.GetPaymentDetail(TZ_CI, (Guid)payment["paymentID"], false, ref payments, ref loc_o_details, ref invoice, ref details, ref org_details);
            if (er != 0)
               return er;

            DataRow curr_party = null; // unique identifier
            foreach (DataRow detail in loc_o_details.Select("", "partyNum"))
            {
               // Getting parties out of the list , getting unique values from loc_o_details
               if (curr_party == null || (int)curr_party["partyID"] != (int)detail["partyFID"])
               {
                  curr_party = parties.Select("partyID = " + ((int)detail["partyFID"]).ToString())[0];

                  // Copying data to new Table , add paymentData
                  DataRow row = m_dataMember.NewRow();
                  m_dataMember.Rows.Add(row);
                  row["partyRel"] = curr_party["partyID"];
                  row["paymentRel"] = payment["paymentID"];
                  row["paymentDate"] = payment["docDate"];
                  row["paymentNum"] = payment["paymentNum"];

                  foreach (DataColumn col in m_dataMember.Columns)
                  {
                     if (parties.Columns.Contains(col.ColumnName))
                     {
                        row[col.ColumnName] = curr_party[col.ColumnName];
                     }
                  }
               }

               // Copying  data to new Table , add partyData
               DataRow row2 = pmtDetailDataMember.NewRow();
               pmtDetailDataMember.Rows.Add(row2);
               row2["partyRel"] = curr_party["partyID"];
               row2["paymentRel"] = payment["paymentID"];
               foreach (DataColumn col2 in pmtDetailDataMember.Columns)
               {
                     if (loc_o_details.Columns.Contains(col2.ColumnName))
                     {
                        row2[col2.ColumnName] = detail[col2.ColumnName];
                     }
               }
            }
         }
         
         // Create Relation between paymentParty -> paymentPartyDetail -> paymentPayment
         AddRelation(m_dataMember.Columns["partyRel"], pmtDetailDataMember.Columns["partyRel"]);
         AddRelation(m_dataMember.Columns["paymentRel"], pmtDetailDataMember.Columns["paymentRel"]);

         TzReportBase.AddOutReportTable(TZ_CI, pmtDetailDataMember);
         return TzCommandError.Success;
      }
   }

}
