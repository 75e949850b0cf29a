using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;

namespace IxtaVik
{
    public static partial class TzUtils
    {
        /// <summary>
        /// Verschiebt alle Datumswerte des DataSets um years Jahre (Testdaten im Debug-Modus des Imports).
        /// </summary>
        public static void IncreaseDataSetDateYear(DataSet ds, int years)
        {
            if (ds == null || years == 0)
                return;

            foreach (DataTable table in ds.Tables)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (column.DataType != typeof(DateTime) || column.ReadOnly)
                        continue;

                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState == DataRowState.Deleted || row.IsNull(column))
                            continue;

                        DateTime date = (DateTime)row[column];
                        if (date == DateTime.MinValue || date == DateTime.MaxValue)
                            continue;
                        row[column] = date.AddYears(years);
                    }
                }
            }
        }

        /// <summary>
        /// Schlüssel eines Mandantenpassworts (Passwortschutz der XML-Sicherung): SHA-256 des Passworts
        /// (UTF-8), Base64. Leeres Passwort ergibt einen leeren Schlüssel.
        /// </summary>
        public static string EncodePassKey(string password)
        {
            if (string.IsNullOrEmpty(password))
                return string.Empty;
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
        }
    }
}
