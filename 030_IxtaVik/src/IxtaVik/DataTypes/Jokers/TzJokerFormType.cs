namespace IxtaVik
{
  public enum TzJokerFormType { Invoice, PrePayment, DTA, PAIN001, LSV, EZAG, PAIN008, Payment, PaymentRun, ESR, Recurrent, Valuation, NONE,
    // Namen der Vorgabetexte der Zahlungsaufträge (015 FormPaymentOrder): DTA, pain.001, pain.008, Lastschriften (LSV+ und Debit Direct teilen die Texte der Lastschrift)
    TAYEAR = DTA,
    PAIN001POR = PAIN001,
    PAIN008POR = PAIN008,
    LSVPOR = LSV,
    DEBITDIRECTPOR = LSV,
  }

  public enum TzJokerType { Invoice = 1, Payment = 2, PaymentRun = 3, ESR = 4, DTA = 5, EZAG = 6, LSV = 7, PrePayment = 8, Pain001 = 9, Pain008 = 10, Recurrent = 11, Valuation = 12,
 // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
 invoiceOut = Invoice,
 Invoice2Customer = Payment,
 DebitPayment = Payment,
 tyPaymentText = Payment,
 PaymentOrderComment = PaymentRun,
 Esr = ESR,
 eJokerESR = ESR,
 MPP_MessagLines_LSV = LSV,
 ClearingReference = PrePayment,
 MPP_MessagLines_CH02 = Pain001,
 MPP_MessagLines_CH03 = Pain008,
 RecurrentPosting = Recurrent,
 // Namen der Default-Texte im Client (015 TzFormDefaults, TzFormJoker)
 invoice = Invoice,
 prepayment = PrePayment,
 manual = Payment,
 paymentrun = PaymentRun,
 esr = ESR,
 lSV = LSV,
 pain001 = Pain001,
 recurrentTransaction = Recurrent,
 valuation = Valuation,
};
}
