using System.Collections;

namespace IxtaVik.Impl
{
    /// <summary>
    /// Art der Zahlungsdaten (DTAPaymentData)
    /// </summary>
    public enum PAYMENT_DATA_TYPE
    {
        LSV
    }

    /// <summary>
    /// Zahlungsdaten: die Zahlungssaetze (PaymentRecord), die ein Generator in eine Datei schreibt
    /// </summary>
    public abstract class PaymentData
    {
        public IList Records { get; protected set; }

        public abstract PAYMENT_DATA_TYPE Type { get; }
    }

    /// <summary>
    /// Erzeugt aus Zahlungsdaten eine Zahlungsdatei (AbstractDTALSVGenerator)
    /// </summary>
    public interface PaymentDataGenerator
    {
        void generate(PaymentData data, string fileName);
    }
}
