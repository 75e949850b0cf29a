using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
   /// <summary>
   /// Journal der Zahlungsaufträge einer Art (DTA, EZAG; Berichte TzDTAJournalReport und TzEZAGJournalReport): die Aufträge
   /// des Geschäftsjahres (PaymentOrder mit Betrag und Zahl der Rechnungen) und ihre Positionen, die Zahlungsläufe
   /// (PaymentOrderDetail, Relation paymentOrderRel). In keinem Teil erhalten, nach seinen Aufrufern und den Tabellen
   /// der Zahlungsaufträge geschrieben; die Berichtsart hat keine eigenen Eigenschaften.
   /// </summary>
   internal abstract class TzPayablesOrderReport : TzReportBase
   {
      /// <summary>Art der Aufträge nach dem Berichtstyp</summary>
      protected TzPaymentOrderType OrderType
      {
         get { return Type == TzReportType.EZAGJournal ? TzPaymentOrderType.EZAG : TzPaymentOrderType.DTA; }
      }

      internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
      {
         TzDBManager m = new TzDBManager(TZ_CI, TzTable.PaymentOrder);
         m.SelFlt = m.SelFlt.All;
         m.FrnFlt = m.FrnFlt.Empty | TzPaymentOrderFrnFilter.userName | TzPaymentOrderFrnFilter.invoiceCount | TzPaymentOrderFrnFilter.totalAmount;
         m.Criteria.Add(TzPaymentOrderFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
         m.Criteria.Add(TzPaymentOrderFilter.orderType, TzSQLOperator.Equal, (int)OrderType, true);
         m.Order.Add(TzPaymentOrderFilter.orderNum);
         TzCommandError er = m.dbSelect(out m_dataMember);
         if (er != TzCommandError.OK)
            return er;

         DataTable details = null;
         m.Table = TzTable.PaymentOrderDetail;
         m.SelFlt = m.SelFlt.All;
         m.FrnFlt = m.FrnFlt.Empty | TzPaymentOrderDetailFrnFilter.docDate | TzPaymentOrderDetailFrnFilter.valueDate | TzPaymentOrderDetailFrnFilter.isConfirmed;
         m.Criteria.Add(TzPaymentOrderDetailFilter.paymentOrderFID, TzSQLOperator.IN, SQLTransaction.TableColumnToArray(m_dataMember, "paymentOrderID"), true);
         m.Order.Add(TzPaymentOrderDetailFilter.paymentNum);
         er = m.dbSelect(out details);
         if (er != TzCommandError.OK)
            return er;

         m_dataMember.Columns["paymentOrderID"].ColumnName = "paymentOrderRel";
         details.Columns["paymentOrderFID"].ColumnName = "paymentOrderRel";
         AddRelation(m_dataMember.Columns["paymentOrderRel"], details.Columns["paymentOrderRel"]);
         TzReportBase.AddOutReportTable(TZ_CI, details);
         return TzCommandError.OK;
      }
   }
}
