using System;

namespace PelvaTor {
    /// <summary>
    /// Wert einer Datumszelle der Kostenstellen-Auszüge (TzGridCCStatement): das Belegdatum und die Stelle der Zeile
    /// in der Antwort des Servers. Beim Sortieren nach dem Datum bleiben Zeilen gleichen Datums in der Reihenfolge
    /// des Servers (Buchungen vor ihrer Zwischensumme).
    /// </summary>
    public class DateBoxValue : IComparable {
        #region Members

        private readonly DateTime date;
        private readonly int index;

        #endregion

        #region Constructor

        public DateBoxValue(DateTime date, int index) {
            this.date = date;
            this.index = index;
        }

        #endregion

        #region Methods

        public int CompareTo(object obj) {
            DateBoxValue other = obj as DateBoxValue;
            if (other == null) {
                // leere Zellen stehen vorne
                return 1;
            }
            int result = this.date.CompareTo(other.date);
            return (result != 0) ? result : this.index.CompareTo(other.index);
        }

        /// <summary>Anzeige, Suche und Export: das Datum ohne Zeit (leer ohne Datum).</summary>
        public override string ToString() {
            return (this.date == DateTime.MinValue) ? String.Empty : this.date.ToShortDateString();
        }

        #endregion
    }
}
