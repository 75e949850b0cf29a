// Stand-in für Microsoft Excel (Microsoft.Office.Interop.Excel über Excel-DNA), das hier weder läuft noch bezogen
// werden kann. Nur was das Add-in SeldaRio (018) aufruft: die Arbeitsmappe der Anwendung, ihre Blätter nach Namen,
// Zellen mit Werten (Value2), Leeren eines Blatts und der benutzte Bereich. Die Zellen liegen im Speicher.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbook ActiveWorkbook { get; } = new Workbook();
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();
    }

    /// <summary>Blätter einer Arbeitsmappe, in der Reihenfolge des Anlegens.</summary>
    public class Sheets : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        public int Count => _sheets.Count;

        /// <summary>Blatt mit diesem Namen (ohne Gross-/Kleinschreibung, wie Excel); null, wenn es keines gibt.</summary>
        public Worksheet this[string name] => _sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Legt ein neues, leeres Blatt an ("SheetN", bis es umbenannt wird).</summary>
        public Worksheet Add()
        {
            var sheet = new Worksheet(this) { Name = "Sheet" + (_sheets.Count + 1) };
            _sheets.Add(sheet);
            return sheet;
        }

        internal void Remove(Worksheet sheet) => _sheets.Remove(sheet);

        public IEnumerator<Worksheet> GetEnumerator() => _sheets.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Worksheet
    {
        private readonly Sheets _owner;
        internal readonly Dictionary<Tuple<int, int>, object> Values = new Dictionary<Tuple<int, int>, object>();

        internal Worksheet(Sheets owner)
        {
            _owner = owner;
            Cells = new Range(this, 1, 1, 0, 0);
        }

        public string Name { get; set; }

        /// <summary>Alle Zellen: Cells[zeile, spalte] ab 1.</summary>
        public Range Cells { get; }

        /// <summary>Bereich von A1 bis zur letzten Zeile und Spalte mit einem Wert.</summary>
        public Range UsedRange
        {
            get
            {
                int rows = Values.Count == 0 ? 0 : Values.Keys.Max(k => k.Item1);
                int columns = Values.Count == 0 ? 0 : Values.Keys.Max(k => k.Item2);
                return new Range(this, 1, 1, rows, columns);
            }
        }

        public void Delete() => _owner.Remove(this);
    }

    public class Range
    {
        private readonly Worksheet _sheet;

        internal Range(Worksheet sheet, int row, int column, int rows, int columns)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
            RowCount = rows;
            ColumnCount = columns;
        }

        public int Row { get; }
        public int Column { get; }
        internal int RowCount { get; }
        internal int ColumnCount { get; }

        public Range this[int row, int column] => new Range(_sheet, Row + row - 1, Column + column - 1, 1, 1);

        public RangeCount Rows => new RangeCount(RowCount);
        public RangeCount Columns => new RangeCount(ColumnCount);

        /// <summary>Wert der ersten Zelle des Bereichs (null: leer).</summary>
        public object Value2
        {
            get
            {
                object value;
                return _sheet.Values.TryGetValue(Tuple.Create(Row, Column), out value) ? value : null;
            }
            set
            {
                var key = Tuple.Create(Row, Column);
                if (value == null)
                    _sheet.Values.Remove(key);
                else
                    _sheet.Values[key] = value;
            }
        }

        /// <summary>Leert die Zellen (bei Cells: das ganze Blatt).</summary>
        public void Clear()
        {
            if (RowCount == 0 && ColumnCount == 0)
            {
                _sheet.Values.Clear();
                return;
            }
            foreach (var key in _sheet.Values.Keys.Where(k => k.Item1 >= Row && k.Item1 < Row + RowCount && k.Item2 >= Column && k.Item2 < Column + ColumnCount).ToList())
                _sheet.Values.Remove(key);
        }
    }

    public class RangeCount
    {
        internal RangeCount(int count) { Count = count; }

        public int Count { get; }
    }
}
