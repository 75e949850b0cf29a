using System;

namespace TelbeNix.UserManagement
{
    /// <summary>
    /// Zeitpunkt der letzten Anmeldung in der Liste der verbundenen Benutzer: sortiert nach der Zeit,
    /// leer, wenn keine Anmeldung bekannt ist.
    /// </summary>
    public class LoginValue : IComparable
    {
        public LoginValue(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; private set; }

        public int CompareTo(object obj)
        {
            LoginValue other = obj as LoginValue;
            return other == null ? 1 : Date.CompareTo(other.Date);
        }

        public override string ToString()
        {
            if (Date <= System.Data.SqlTypes.SqlDateTime.MinValue.Value || Date == DateTime.MinValue)
                return string.Empty;
            return Date.ToString("g");
        }
    }
}
