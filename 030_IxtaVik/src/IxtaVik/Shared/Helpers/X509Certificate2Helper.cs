using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace IxtaVik.Shared.Helpers
{
    /// <summary>
    /// Anmeldung mit Clientzertifikat: der Login steht in einem Feld des Zertifikatsinhabers
    /// </summary>
    public static class X509Certificate2Helper
    {
        /// <summary>
        /// Liest den Login aus dem Feld (z.B. "CN", "E"; leer: CN) des Inhabers; ein regulärer Ausdruck wählt daraus
        /// die erste Gruppe (oder den ganzen Treffer). Fehler stehen in exception, der Login ist dann null.
        /// </summary>
        public static string GetLogin(X509Certificate certificate, string field, string regex, out string exception)
        {
            exception = null;
            if (certificate == null)
                return null;
            try
            {
                string name = string.IsNullOrWhiteSpace(field) ? "CN" : field.Trim();
                string value = certificate.Subject.Split(',')
                    .Select(p => p.Trim().Split(new[] { '=' }, 2))
                    .Where(p => p.Length == 2 && p[0].Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                    .Select(p => p[1].Trim())
                    .FirstOrDefault();
                if (value == null || string.IsNullOrWhiteSpace(regex))
                    return value;
                Match m = Regex.Match(value, regex);
                if (!m.Success)
                    return null;
                return m.Groups.Count > 1 ? m.Groups[1].Value : m.Value;
            }
            catch (Exception ex)
            {
                exception = ex.Message;
                return null;
            }
        }
    }
}
