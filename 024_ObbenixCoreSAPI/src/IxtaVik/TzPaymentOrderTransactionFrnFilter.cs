/*
 * Lists the fields a PaymentOrderTransaction row reaches through its paymentOrderDetailFID link.
 * Each TzReference gives the exposed name, the local link field and the field it resolves to on
 * the payment order detail side.
 */
namespace IxtaVik
{
   /// <summary>
   /// PaymentOrderTransactionFrnFilter defines all Fields of Referenced Table (PaymentOrderTransaction)
   /// </summary>
   [TzSetupTable(TzTable.PaymentOrderTransaction, true)]
   public enum TzPaymentOrderTransactionFrnFilter
   {     
      /// <summary>
      /// paymentOrderFID, paymentRunFID and paymentNum resolve to local columns of the detail table
      /// via TzPaymentOrderDetailFilter.
      /// </summary>
      [TzReference("paymentOrderFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFilter.paymentOrderFID)] 
      paymentOrderFID, 
      [TzReference("paymentRunFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFilter.paymentRunFID)] 
      paymentRunFID, 
      [TzReference("paymentNum", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFilter.paymentNum)] 
      paymentNum, 
      /// <summary>
      /// From here on the targets come from TzPaymentOrderDetailFrnFilter, so these values are
      /// themselves referenced fields of the detail table and need one more join beyond it.
      /// </summary>
      [TzReference("clientFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.clientFID)] 
      clientFID, 
      [TzReference("fiscalYearFID", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.fiscalYearFID)] 
      fiscalYearFID, 
      [TzReference("creationDate", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.creationDate)] 
      creationDate, 
      [TzReference("sendDate", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.sendDate)] 
      sendDate, 
      [TzReference("orderNum", TzPaymentOrderTransactionFilter.paymentOrderDetailFID, TzPaymentOrderDetailFrnFilter.orderNum)] 
      orderNum
   };
}
