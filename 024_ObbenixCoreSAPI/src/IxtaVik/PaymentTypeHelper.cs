using System;

namespace IxtaVik
{
   /// <summary>
   /// Gültigkeit der Zahlungsarten: die Einzahlungsscheine ESR (orange) und ES (rot) werden in der Schweiz nur bis
   /// zum 30.09.2022 verarbeitet; danach gilt die QR-Rechnung.
   /// </summary>
   public static class PaymentTypeHelper
   {
      /// <summary>
      /// Letzter Tag, an dem ESR und ES verarbeitet werden
      /// </summary>
      public static readonly DateTime EsrLastDate = new DateTime(2022, 9, 30);

      /// <summary>
      /// true, wenn ESR/ES am Datum noch verarbeitet werden
      /// </summary>
      public static bool IsEsrPaymethodSupported(DateTime date)
      {
         return date.Date <= EsrLastDate;
      }

      /// <summary>
      /// true, wenn die Zahlungsart heute unterstützt ist
      /// </summary>
      public static bool IsPaymethodSupported(TzPaymentType paymentType)
      {
         return IsPaymethodSupported(paymentType, DateTime.Today);
      }

      /// <summary>
      /// true, wenn die Zahlungsart am Datum unterstützt ist (ESR und ES nur bis EsrLastDate)
      /// </summary>
      public static bool IsPaymethodSupported(TzPaymentType paymentType, DateTime date)
      {
         switch (paymentType)
         {
            case TzPaymentType.ESR:
            case TzPaymentType.RoterESBank:
            case TzPaymentType.RoterESPost:
            case TzPaymentType.RoterESTreuhand:
               return IsEsrPaymethodSupported(date);
            default:
               return true;
         }
      }
   }
}
