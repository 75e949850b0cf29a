using System.Text.RegularExpressions;

namespace DradeRia.Helpers
{
    /// <summary>
    /// Zerlegt eine Adresszeile in Strasse und Hausnummer (strukturierte Adresse der Zahlungsdateien, 009 OnPayment)
    /// </summary>
    public static class AddressHelper
    {
        // Strasse, dann die Hausnummer am Ende (Ziffern mit Zusatz: 12, 12a, 12-14, 12 B)
        static readonly Regex streetAndNumber = new Regex(@"^\s*(?<name>.*?\D)\s+(?<number>\d+(\s?[a-zA-Z]|[-/]\d+[a-zA-Z]?)?)\s*$");

        /// <summary>
        /// true, wenn die Zeile mit einer Hausnummer endet; sonst bleibt die ganze Zeile der Strassenname des Aufrufers
        /// </summary>
        public static bool GetStreetNameAndNumber(string street, out string streetName, out string streetNumber)
        {
            streetName = null;
            streetNumber = null;
            if (string.IsNullOrWhiteSpace(street))
                return false;
            Match match = streetAndNumber.Match(street);
            if (!match.Success)
                return false;
            streetName = match.Groups["name"].Value.Trim();
            streetNumber = match.Groups["number"].Value.Trim();
            return true;
        }
    }
}
