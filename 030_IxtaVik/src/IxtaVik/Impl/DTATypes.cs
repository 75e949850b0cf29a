using System;
using System.Globalization;
using System.Text;

namespace IxtaVik.Impl
{
    /// <summary>
    /// Transaktionsarten: T.. = EZAG-Satzarten (Nummer = Satzart), TA_... = DTA-Transaktionsarten
    /// </summary>
    public enum TRANSACTION_TYPE
    {
        T00 = 0,
        T22 = 22,
        T24 = 24,
        T27 = 27,
        T28 = 28,
        T37 = 37,
        T97 = 97,
        TA_826 = 826,
        TA_827 = 827,
        TA_830 = 830,
        TA_832 = 832,
        TA_836 = 836,
        TA_870 = 870,
        TA_890 = 890,
        T47 = 47 // Debit-Direct-Lastschrift: TzDirectDebitPostalRecord
    }

    /// <summary>
    /// Zahlungsart der TA 827 (Bank- oder Postkonto)
    /// </summary>
    public enum TA_827_PAYMENT
    {
        BANK,
        POSTAL
    }

    /// <summary>
    /// Datum, das auch leer sein kann (leer = kein Datum gesetzt)
    /// </summary>
    public class NullableDateTime
    {
        private DateTime? dateTime;

        public NullableDateTime()
        {
        }

        public NullableDateTime(DateTime dateTime)
        {
            this.dateTime = dateTime;
        }

        public DateTime DateTime
        {
            get
            {
                return this.dateTime ?? DateTime.MinValue;
            }
        }
    }

    public class Util
    {
        /// <summary>
        /// Wandelt einen Text in den Zeichensatz der Zahlungsdateien (DTA, EZAG, LSV+):
        /// Umlaute werden ausgeschrieben, Akzente entfernt, null wird zu einem leeren Text.
        /// </summary>
        public static string getConvertedString(string inputString)
        {
            if (inputString == null)
                return string.Empty;

            StringBuilder buffer = new StringBuilder(inputString.Length);
            foreach (char c in inputString
                .Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
                .Replace("Ä", "AE").Replace("Ö", "OE").Replace("Ü", "UE").Replace("ß", "ss")
                .Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    buffer.Append(c);
            }
            return buffer.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
