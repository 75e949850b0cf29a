using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Hilfsfunktionen für die Attribute der EBICS-Aufzählungen
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Liefert das Attribut T des Aufzählungswerts (null, wenn keines gesetzt ist)
        /// </summary>
        public static T GetAttribute<T>(Enum value) where T : Attribute
        {
            var field = value.GetType().GetField(Enum.GetName(value.GetType(), value));
            if (field == null)
                return null;
            return field.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Sucht den Aufzählungswert mit dem Namen (Gross-/Kleinschreibung egal)
        /// </summary>
        public static T GetEnumFromName<T>(string name) where T : struct
        {
            T result;
            if (!Enum.TryParse(name, true, out result))
                throw new ArgumentException(string.Format("Unknown {0} '{1}'", typeof(T).Name, name));
            return result;
        }
    }

    /// <summary>
    /// Hilfsfunktionen für XML-Texte
    /// </summary>
    public static class XmlHelper
    {
        private static readonly Regex _nsDeclaration = new Regex(@"\s+xmlns:[A-Za-z0-9_.-]+\s*=\s*(""[^""]*""|'[^']*')");
        private static readonly Regex _prefix = new Regex(@"<(/?)[A-Za-z0-9_.-]+:");

        /// <summary>
        /// Entfernt die Namensraum-Präfixe (z.B. ds:) samt ihren Deklarationen,
        /// damit die Elemente über ihren lokalen Namen gefunden werden
        /// </summary>
        public static string RemovePrefixes(string xml)
        {
            xml = _nsDeclaration.Replace(xml, string.Empty);
            return _prefix.Replace(xml, "<$1");
        }
    }
}
