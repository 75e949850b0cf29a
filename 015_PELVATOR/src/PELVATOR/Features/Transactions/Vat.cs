using System;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    /// <summary>Ein MWST-Code mit Satz und Anteil (Zeile der Tabelle VAT mit den Angaben des gültigen Satzes).</summary>
    public class Vat
    {
        /// <summary>Kein MWST-Code (ID -1, Satz 0).</summary>
        public static Vat CreateDefaultVat() => new Vat(new TzDataRow(TzTable.VAT));
        public Vat(TzDataRow dataRow)
        {
            DataRow = dataRow ?? throw new ArgumentNullException(nameof(dataRow));
        }
        public TzDataRow DataRow { get; }
        public int Id => DataRow.ID;
        public string Code => DataRow[TzVATFilter.code].StringTrimValue;
        public decimal Rate => DataRow[TzVATFrnFilter.rate].DecimalValue;
        /// <summary>Anteil der MWST in Prozent (0: ganz).</summary>
        public decimal Quote => DataRow[TzVATFrnFilter.quote].DecimalValue;
        public bool IsInclusive => DataRow[TzVATFilter.isInclusive].BooleanValue;
    }
}
