namespace IxtaVik
{
   /// <summary>
   /// TzPaymentTransactionType - object used for SetPayment and GetPayment
   /// warning - there is not ANY check or CriteriaFilter fo this object
   /// </summary>
   public enum TzPaymentTransactionType
   {
      /// <summary>
      /// None - no payment to be selected
      /// </summary>
      None = -1,
      /// <summary>
      /// All - when used for ListPaymentTransactions -> means all types of Payment Transactions
      /// </summary>
      All  = 0,
      /// <summary>
      /// Manual - when used for ListPaymentTransactions -> select Manual Transactions only
      /// </summary>
      Manual = 1,
      /// <summary>
      /// ESR - when used for ListPaymentTransactions -> select ESR Transactions only
      /// </summary>
      ESR = 2,
      /// <summary>
      /// PaymentRun - when used for ListPaymentTransactions -> select PaymentRun Transactions only
      /// </summary>
      PaymentRun = 3      
   }
}
