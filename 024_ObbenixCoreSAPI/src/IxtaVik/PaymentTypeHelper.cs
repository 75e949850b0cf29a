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
      /// Zahlungsart einer Rechnungszeile (Spalte payTypeFID der Zahlungsverbindung): null, wenn sie kein Einzahlungsschein
      /// ESR/ES ist (nichts zu melden); sonst true, solange ESR/ES am Datum noch verarbeitet werden, danach false
      /// </summary>
      public static bool? IsPaymethodSupported(System.Data.DataRow invoice, DateTime date)
      {
         if (invoice == null || !invoice.Table.Columns.Contains("payTypeFID") || invoice["payTypeFID"] == DBNull.Value)
            return null;
         TzPaymentType paymentType = (TzPaymentType)Convert.ToInt32(invoice["payTypeFID"]);
         switch (paymentType)
         {
            case TzPaymentType.ESR:
            case TzPaymentType.RoterESBank:
            case TzPaymentType.RoterESPost:
            case TzPaymentType.RoterESTreuhand:
               return IsEsrPaymethodSupported(date);
            default:
               return null;
         }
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
