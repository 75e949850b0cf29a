using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using JalraRex.XmlReports;
using combit.ListLabel28;
using combit.ListLabel28.DataProviders;
using IxtaVik;
using IxtaVik.Misc;
using IxtaVik.Full;

namespace JalraRex
{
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

      internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
      {
         TzCommandError er = TzCommandError.General; ;

         TzDBManager m = new TzDBManager(TZ_CI, TzTable.Payment);
         m.Criteria.Add(TzPaymentFrnFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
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
         m.FrnFlt = m.FrnFlt.Empty
            | TzPaymentFrnFilter.Date
            | TzPaymentFrnFilter.PaymentNum
            | TzPaymentFrnFilter.PayDate
            | TzPaymentFrnFilter.EvaDate
            | TzPaymentFrnFilter.BankAccountFID;

         er = m.dbSelect(out m_dataMember);
         if (er != 0)
            return er;

         // reset
         (dvm as TzPayablesPaymentRunsDVManager).Confirmed.SingleValue = confirmedFilterValue;

         // Get Bankaccount for every payment.
         ArrayList i_ids = new ArrayList();
         foreach (DataRow dr in m_dataMember.Rows)
         {
            // unique
            if(!i_ids.Contains(dr["bankAccountFID"])) 
               i_ids.Add(dr["bankAccountFID"]);
         }

         DataTable bankAccounts = null;
         m.Table = TzTable.BankAccount;
         m.SelFlt = m.SelFlt.Empty
            | TzBankAccountFilter.ID
            | TzBankAccountFilter.BankNum
            | TzBankAccountFilter.DestCDL;
         m.FrnFlt = m.FrnFlt.Empty
            | TzBankAccountFrnFilter.BankCare
            | TzBankAccountFrnFilter.NameBank
            | TzBankAccountFrnFilter.BLZ
            | TzBankAccountFrnFilter.BankAccountNum
            | TzBankAccountFrnFilter.ReferenceNumber
            | TzBankAccountFrnFilter.IBAN
            | TzBankAccountFrnFilter.BIC
            | TzBankAccountFrnFilter.IBANBIC;

         if (i_ids.Count > 0)
            m.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.EqualAny, i_ids, true);
         else
            m.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.Equal, -1, true);
         
         er = m.dbSelect(out bankAccounts);
         if (er != 0)
            return er;

         // add new columns from bankaccount - create one scheme
         foreach (DataColumn bankScheme in bankAccounts.Columns)
         {
            m_dataMember.Columns.Add(bankScheme.ColumnName, bankScheme.DataType);
         }


         // add data from bankaccount to payment
         DataRow ba_row = null;
         foreach (DataRow row1 in m_dataMember.Rows)
         {
            // unique
            if (ba_row == null || (int)ba_row["bankAccountID"] != ((int)row1["bankAccountFID"]))
               ba_row = bankAccounts.Select("bankAccountID =" + ((int)row1["bankAccountFID"]))[0];

            foreach (DataColumn bankAccColumns in bankAccounts.Columns)
            {
               row1[bankAccColumns.ColumnName] = ba_row[bankAccColumns.ColumnName];
            }
         }

         // get payment-details
         DataTable details = null;
         m = new TzDBManager(TZ_CI, false, null);
         m.Table = TzTable.PaymentDetail;
         m.SelFlt = m.SelFlt.Empty
            | TzPostingFilter.AccNum
            | TzPostingFilter.EntryNum
            | TzPostingFilter.NominalPeriodFID
            | TzPostingFilter.PieceNum
            | TzPostingFilter.PostDate
            | TzPostingFilter.PostText
            | TzPostingFilter.PaymentFID
            | TzPostingFilter.PaymentNum
            | TzPostingFilter.CostCentreNum;
         m.FrnFlt = m.FrnFlt.Empty
            | TzPostingFrnFilter.FiscalYearID
            | TzPostingFrnFilter.PartyFID
            | TzPostingFrnFilter.InvoiceFID
            | TzPostingFrnFilter.PartyPlusMinus
            | TzPostingFrnFilter.InvoiceText
            | TzPostingFrnFilter.PartyPayAmount
            | TzPostingFrnFilter.PayMethodFID
            | TzPostingFrnFilter.PartyNum;
 

         if (m_dataMember.Rows.Count > 0)
            m.Criteria.Add(TzPostingFilter.PaymentFID, TzSQLOperator.EqualAny, SQLTransaction.TableColumnToArray(m_dataMember, "paymentID"), true);
         else
            m.Criteria.Add(TzPostingFilter.PaymentFID, TzSQLOperator.Equal, Guid.Empty, true);
         
         m.Criteria.Add(TzPostingFrnFilter.IsPrepayment, TzSQLOperator.Equal, false, true);

         // sorted by party
         m.Order.Add(TzPostingFrnFilter.PartyFID);

         er = m.dbSelect(out details);
         if (er != 0)
            return er;

         details.Columns.Remove("partyNum");

         /* fix for TZAZ 29608  */
         bool combineFremdwahrung = (bool)m_reportFilter.Rows[0]["combineFremdwahrung"];
         bool combineIBAN = (bool)m_reportFilter.Rows[0]["combineIBAN"];
         Dictionary<Guid, Guid> dictIDIBantoConvertedIBan = null;
         er = OnPayment.PreparePostings(TZ_CI, details, TzPersonRole.Vendor, combineFremdwahrung, combineIBAN, ref dictIDIBantoConvertedIBan);
         if (er != 0)
            return er;

         ArrayList uniquePaymethods = new ArrayList();
         ArrayList uniquePartyDetails = new ArrayList();
         foreach (DataRow det in details.Rows)
         {
            if (!uniquePaymethods.Contains(det["payMethodFID"]))
               uniquePaymethods.Add(det["payMethodFID"]);
            if (!uniquePartyDetails.Contains(det["partyFID"]))
               uniquePartyDetails.Add(det["partyFID"]);
         }

         DataTable payMethods = null;
         m.Table = TzTable.PayMethod;
         m.SelFlt = m.SelFlt.Empty
            | TzPayMethodFilter.ID
            | TzPayMethodFilter.IsFaxMail;
         m.FrnFlt = m.FrnFlt.Empty
            | TzPayMethodFrnFilter.Name
            | TzPayMethodFrnFilter.Num
            | TzPayMethodFrnFilter.PayMethodType
            | TzPayMethodFrnFilter.ShortName 
            | TzPayMethodFrnFilter.FaxMailType
            | TzPayMethodFrnFilter.FilePath
            |TzPayMethodFrnFilter.FileSuffix;

         if (uniquePaymethods.Count > 0)
            m.Criteria.Add(TzPayMethodFilter.ID, TzSQLOperator.EqualAny, uniquePaymethods, true);
         else
            m.Criteria.Add(TzPayMethodFilter.ID, TzSQLOperator.Equal, -1, true);

         er = m.dbSelect(out payMethods);
         if (er != 0)
            return er;

         DataTable partyDetails = null;
         m.Table = TzTable.Party;
         m.SelFlt = m.SelFlt.All;
         if (uniquePartyDetails.Count > 0)
            m.Criteria.Add(TzPartyFilter.ID, TzSQLOperator.EqualAny, uniquePartyDetails, true);
         else
            m.Criteria.Add(TzPartyFilter.ID, TzSQLOperator.Equal, -1, true);
         er = m.dbSelect(out partyDetails);
         if (er != 0)
            return er;


         // Adding party-/payMethoddetails to paymentDetail -> missing dataMember for List & Label
         foreach (DataColumn row in payMethods.Columns)
         {
            details.Columns.Add(row.ColumnName, row.DataType);
         }
         foreach (DataColumn row1 in partyDetails.Columns)
         {
            details.Columns.Add(row1.ColumnName, row1.DataType);
         }

         DataRow partyRow = null;
         DataRow payMethodRow = null;
         // Copying partydetails and paymethoddetails from parenttable to details
         foreach (DataRow postingRow in details.Rows)
         {
            // unique
            if (partyRow == null || (int)partyRow["partyID"] != ((int)postingRow["partyFID"]))
               partyRow = partyDetails.Select("partyID =" + ((int)postingRow["partyFID"]))[0];
            if (payMethodRow == null || (int)payMethodRow["payMethodID"] != ((int)postingRow["payMethodFID"]))
               payMethodRow = payMethods.Select("payMethodID =" + ((int)postingRow["payMethodFID"]))[0];

            foreach (DataColumn ColumnPartyDetail in partyDetails.Columns)
            {
               postingRow[ColumnPartyDetail.ColumnName] = partyRow[ColumnPartyDetail.ColumnName];
            }
               foreach (DataColumn ColumnPmtMtdDetail in payMethods.Columns)
            {
               postingRow[ColumnPmtMtdDetail.ColumnName] = payMethodRow[ColumnPmtMtdDetail.ColumnName];
            }
         }

         // Create all kind of relations
         m_dataMember.Columns["paymentID"].ColumnName = "paymentRel";
         details.Columns["transactionFID"].ColumnName = "paymentRel";

         details.TableName = "PaymentDetails";
         AddRelation(m_dataMember.Columns["paymentRel"], details.Columns["paymentRel"]);

         TzReportBase.AddOutReportTable(TZ_CI, details);
         return er;
      }
   }
}
