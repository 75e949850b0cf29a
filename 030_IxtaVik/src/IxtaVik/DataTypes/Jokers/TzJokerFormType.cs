namespace IxtaVik
{
  public enum TzJokerFormType { Invoice, PrePayment, DTA, PAIN001, LSV, EZAG, PAIN008, Payment, PaymentRun, ESR, Recurrent, Valuation, NONE }

  public enum TzJokerType { Invoice = 1, Payment = 2, PaymentRun = 3, ESR = 4, DTA = 5, EZAG = 6, LSV = 7, PrePayment = 8, Pain001 = 9, Pain008 = 10, Recurrent = 11, Valuation = 12};
}
