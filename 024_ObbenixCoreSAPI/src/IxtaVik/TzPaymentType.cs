namespace IxtaVik
{
   public enum TzPaymentType
   {
      /// <summary>
      /// All is used as a filter option for ListPaymentTransactions only
      /// There is no PaymentType = 'All'
      /// </summary>
      All = -1,

      None = 0,
      
      /// <summary>
      /// ESR - Einzahlung mit Einzahlungsschein
      /// </summary>
      [TzLocalizationAttribute(532950/*ESRRed*/, "ISR")]
      [TzISOPaymentType("CH01")]
      ESR = 1,

      /// <summary>
      /// ESR-Rot-Bank - Einzahlung mit Einzahlungsschein, Rot mit Referenz-Nummer und Betrag, von Bank eingezahlt
      /// </summary>
      [TzLocalizationAttribute(532951/*RoterESBank*/, "Red PS Bank")]
      [TzISOPaymentType("CH03")]
      RoterESBank = 2,

      [TzLocalizationAttribute(532952/*RoterESPost*/, "Red PS Post")]
      [TzISOPaymentType("CH02")]
      RoterESPost = 3,

      /// <summary>
      /// ESR-Rot-Treuhand - Einzahlung mit Einzahlungsschein, Rot mit Referenz-Nummer und Betrag, vom Treuhand eingezahlt
      /// </summary>
      [TzLocalizationAttribute(532953/*RoterESTreuhand*/, "Red PS Trust")]
      [TzISOPaymentType("CH03")]
      RoterESTreuhand = 4,

      /// <summary>
      /// LSV - Einzahlung per LSV
      /// </summary>
      [TzLocalizationAttribute(532954/*LSV*/, "LSV")]
      LSV = 5,

      /// <summary>
      /// Manual - manuelles Buchen der Zahlung
      /// </summary>
      [TzLocalizationAttribute(532955/*Manual*/, "Manual")]
      Manual = 6,

      /// <summary>
      /// Postmandant - Einzahlung über Postmandant Verfahren
      /// </summary>
      [TzLocalizationAttribute(532956/*Postmandant*/, "Postal Mandate")]
      [TzISOPaymentType("CPP")]
      Postmandant = 7,

      /// <summary>
      /// Fremdwährung - Überweisung in Fremdwährung
      /// </summary>
      [TzLocalizationAttribute(532957/*Fremdwauhrung*/, "Foreign Currency")]
      Fremdwauhrung = 8,

      /// <summary>
      /// IBAN - Überweisung mit IBAN
      /// </summary>
      [TzLocalizationAttribute(532958/*IBAN*/, "IBAN")]
      IBAN = 9,

      /// <summary>
      /// SEPA - SEPA Überweisung
      /// </summary>
      [TzLocalizationAttribute(532959/*SEPA*/, "SEPA")]
      SEPA = 10,      
            
      [TzLocalizationAttribute("QR", null)]
      QR = 11      
   }
}
