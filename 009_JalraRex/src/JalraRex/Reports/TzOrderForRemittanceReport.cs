using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
   /// <summary>
   /// Zahlungsauftrag an die Bank (PAYABLES_ORDER_FOR_REMITANCE): die Zahlungsläufe der Kreditoren mit ihrem Bankkonto und
   /// den Zahlungen je Lieferant (Positionen über OnPayment.PreparePostings zusammengefasst, mit Partei und Zahlungsweg).
   /// In dieses Schema gebracht: die Zahlungen liest TzOrderReportBase (Payment mit PaymentRun), das Bankkonto kommt mit
   /// dem Lauf (bankAccountName, bankAccountIban, bankName), die Positionen sind die Buchungen des Laufs auf die Rechnungen
   /// (statt der Tabelle PaymentDetail eines anderen Schemas).
   /// </summary>
   internal class TzOrderForRemittanceReport : TzOrderReportBase
   {

      internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
      {
         TzCommandError er = base.CreateFilter(TZ_CI);
         if (er != 0)
            return er;

         m_reportFilter.Columns.Add("combineRoterES", typeof(bool));
         m_reportFilter.Columns.Add("combineFremdwahrung", typeof(bool));
         m_reportFilter.Columns.Add("combineIBAN", typeof(bool));

         // Setting calculated values
         m_reportFilter.Rows[0]["combineRoterES"] = false;
         m_reportFilter.Rows[0]["combineFremdwahrung"] = false;
         m_reportFilter.Rows[0]["combineIBAN"] = false;

         return er;
      }

      internal override TzReportType Type { get { return TzReportType.OrderForRemittancePreview; } }

      // die Zahlungen (auch bestätigte; nur unbestätigte mit onlyNotConfirmed), ihr Bankkonto und die Positionen liest
      // TzOrderReportBase; hier kommen die Positionen je Lieferant mit Partei und Zahlungsweg dazu
      protected override TzCommandError OnDetails(TzNetClient TZ_CI, TzDBManager m, DataTable details)
      {
         TzCommandError er;

         /* fix for TZAZ 29608  */
         bool combineFremdwahrung = (bool)m_reportFilter.Rows[0]["combineFremdwahrung"];
         bool combineIBAN = (bool)m_reportFilter.Rows[0]["combineIBAN"];
         Dictionary<Guid, Guid> dictIDIBantoConvertedIBan = null;
         // PreparePostings fasst je Lauf (transactionFID) zusammen
         details.Columns["paymentRel"].ColumnName = "transactionFID";
         er = OnPayment.PreparePostings(TZ_CI, details, TzPersonRole.Vendor, combineFremdwahrung, combineIBAN, ref dictIDIBantoConvertedIBan);
         if (er != 0)
            return er;
         details.Columns["transactionFID"].ColumnName = "paymentRel";

         DataTable payMethods = null;
         DataTable partyDetails = null;
         er = GetPartiesAndPayMethods(m, details, out partyDetails, out payMethods);
         if (er != 0)
            return er;

         // Adding party-/payMethoddetails to paymentDetail -> missing dataMember for List & Label
         // (Spalten, die die Position schon hat, bleiben die ihren)
         foreach (DataColumn row in payMethods.Columns)
         {
            if (!details.Columns.Contains(row.ColumnName))
               details.Columns.Add(row.ColumnName, row.DataType);
         }
         foreach (DataColumn row1 in partyDetails.Columns)
         {
            if (!details.Columns.Contains(row1.ColumnName))
               details.Columns.Add(row1.ColumnName, row1.DataType);
         }

         DataRow partyRow = null;
         DataRow payMethodRow = null;
         // Copying partydetails and paymethoddetails from parenttable to details
         foreach (DataRow postingRow in details.Rows)
         {
            // unique
            int partyFID = postingRow["partyFID"] as int? ?? -1;
            if (partyRow == null || (int)partyRow["partyID"] != partyFID)
               partyRow = partyDetails.Select("partyID =" + partyFID).FirstOrDefault();
            if (!Convert.IsDBNull(postingRow["payMethodFID"]) &&
               (payMethodRow == null || (int)payMethodRow["payMethodID"] != ((int)postingRow["payMethodFID"])))
               payMethodRow = payMethods.Select("payMethodID =" + ((int)postingRow["payMethodFID"])).FirstOrDefault();

            foreach (DataColumn ColumnPartyDetail in partyDetails.Columns)
            {
               if (partyRow != null && postingRow.Table.Columns[ColumnPartyDetail.ColumnName].DataType == ColumnPartyDetail.DataType && Convert.IsDBNull(postingRow[ColumnPartyDetail.ColumnName]))
                  postingRow[ColumnPartyDetail.ColumnName] = partyRow[ColumnPartyDetail.ColumnName];
            }
            foreach (DataColumn ColumnPmtMtdDetail in payMethods.Columns)
            {
               if (payMethodRow != null && postingRow.Table.Columns[ColumnPmtMtdDetail.ColumnName].DataType == ColumnPmtMtdDetail.DataType && Convert.IsDBNull(postingRow[ColumnPmtMtdDetail.ColumnName]))
                  postingRow[ColumnPmtMtdDetail.ColumnName] = payMethodRow[ColumnPmtMtdDetail.ColumnName];
            }
         }

         // Create all kind of relations
         details.TableName = "PaymentDetails";
         return base.OnDetails(TZ_CI, m, details);
      }
   }
}
