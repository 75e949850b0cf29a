using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
   /// <summary>
   /// Zahlungsavis an die Lieferanten (PAYABLES_ADVICE_OF_SETTLEMENT): je Zahlungslauf und Lieferant eine Zeile mit den
   /// Angaben der Partei (PaymentParty) und die bezahlten Rechnungen (PaymentPartyDetail).
   /// In dieses Schema gebracht: die Zahlungen und ihre Buchungen auf die Rechnungen liest TzOrderReportBase; Zahlung,
   /// Skonto, Abschreibung und Differenz je Rechnung sind die Buchungen des Laufs nach ihrer Art (Posting.postingTypeFID),
   /// statt der Spalten der Tabelle PaymentDetail eines anderen Schemas.
   /// </summary>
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

      protected override TzCommandError OnDetails(TzNetClient TZ_CI, TzDBManager m, DataTable details)
      {
         TzCommandError er;
         DataTable payments = m_dataMember;

         DataTable parties = null;
         DataTable payMethods = null;
         er = GetPartiesAndPayMethods(m, details, out parties, out payMethods);
         if (er != 0)
            return er;

         // First Create new table PaymentParty which is similar to Party but contains payment-data
         // to have the possibility create a relation on a report
         m_dataMember = new DataTable("PaymentParty");
         m_dataMember.Columns.Add("paymentRel", typeof(Guid));
         m_dataMember.Columns.Add("paymentNum", typeof(int));
         m_dataMember.Columns.Add("paymentDate", typeof(DateTime));
         m_dataMember.Columns.Add("valueDate", typeof(DateTime));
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
         pmtDetailDataMember.Columns.Add("writeOff", typeof(decimal));
         pmtDetailDataMember.Columns.Add("discount", typeof(decimal));
         pmtDetailDataMember.Columns.Add("difference", typeof(decimal));
         pmtDetailDataMember.Columns.Add("invoiceAmount", typeof(decimal));
         pmtDetailDataMember.Columns.Add("isCreditNote",typeof(bool));
         pmtDetailDataMember.Columns.Add("invoiceNum", typeof(int));
         pmtDetailDataMember.Columns.Add("freeInvoiceNum", typeof(string));
         pmtDetailDataMember.Columns.Add("payslipCode", typeof(string));
         pmtDetailDataMember.Columns.Add("currencyCode", typeof(string));
         pmtDetailDataMember.Columns.Add("invoiceDate", typeof(DateTime));

         foreach (DataRow payment in payments.Select("", "docDate"))
         {
            DataRow curr_party = null; // unique identifier
            Dictionary<Guid, DataRow> invoiceRows = new Dictionary<Guid, DataRow>();
            foreach (DataRow detail in details.Rows.Cast<DataRow>().Where(d => (Guid)d["paymentRel"] == (Guid)payment["paymentRel"])
               .OrderBy(d => d["partyNum"] as int? ?? 0).ThenBy(d => d["invoiceNum"] as int? ?? 0))
            {
               // Getting parties out of the list , getting unique values from the details
               int partyFID = detail["partyFID"] as int? ?? -1;
               if (curr_party == null || (int)curr_party["partyID"] != partyFID)
               {
                  curr_party = parties.Select("partyID = " + partyFID).FirstOrDefault();
                  if (curr_party == null)
                     continue;

                  // Copying data to new Table , add paymentData
                  DataRow row = m_dataMember.NewRow();
                  m_dataMember.Rows.Add(row);
                  row["partyRel"] = curr_party["partyID"];
                  row["paymentRel"] = payment["paymentRel"];
                  row["paymentDate"] = payment["docDate"];
                  row["paymentNum"] = payment["paymentNum"];
                  row["valueDate"] = payment["valueDate"];

                  foreach (DataColumn col in m_dataMember.Columns)
                  {
                     if (parties.Columns.Contains(col.ColumnName))
                     {
                        row[col.ColumnName] = curr_party[col.ColumnName];
                     }
                  }
               }

               // eine Zeile je Rechnung: die Buchungen des Laufs auf sie nach ihrer Art
               DataRow row2;
               if (!invoiceRows.TryGetValue((Guid)detail["invoiceFID"], out row2))
               {
                  row2 = pmtDetailDataMember.NewRow();
                  pmtDetailDataMember.Rows.Add(row2);
                  invoiceRows.Add((Guid)detail["invoiceFID"], row2);
                  row2["partyRel"] = curr_party["partyID"];
                  row2["paymentRel"] = payment["paymentRel"];
                  row2["payAmount"] = row2["writeOff"] = row2["discount"] = row2["difference"] = 0m;
                  row2["currencyCode"] = detail["invoiceCurrencyCode"];
                  row2["isCreditNote"] = !Convert.IsDBNull(detail["invoiceAmount"]) && (decimal)detail["invoiceAmount"] < 0;
                  foreach (DataColumn col2 in pmtDetailDataMember.Columns)
                  {
                     if (Convert.IsDBNull(row2[col2]) && details.Columns.Contains(col2.ColumnName))
                     {
                        row2[col2.ColumnName] = detail[col2.ColumnName];
                     }
                  }
               }
               decimal amount = (decimal)detail["amount"] + (decimal)detail["vatAmount"];
               switch ((TzPostingType)(int)detail["postingTypeFID"])
               {
                  case TzPostingType.WriteOff: row2["writeOff"] = (decimal)row2["writeOff"] + amount; break;
                  case TzPostingType.Discount: row2["discount"] = (decimal)row2["discount"] + amount; break;
                  case TzPostingType.Difference: row2["difference"] = (decimal)row2["difference"] + amount; break;
                  default: row2["payAmount"] = (decimal)row2["payAmount"] + amount; break;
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
