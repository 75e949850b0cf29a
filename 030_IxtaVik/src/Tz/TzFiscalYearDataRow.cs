/*
 * Row type tagged with TzTable.FiscalYear that can be built empty, from a System.Data DataRow, or
 * from another TzDataRow, and whose ToString returns its name entry's StringTrimValue.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.FiscalYear )]
    public class TzFiscalYearDataRow : TzDataRow {
        public TzFiscalYearDataRow() {
        }
        public TzFiscalYearDataRow( DataRow dr ) : base( dr ) {
        }
        /// <summary>
        /// Forwards the given row to the base constructor together with false as the second
        /// argument.
        /// </summary>
        public TzFiscalYearDataRow( TzDataRow dr ) : base( dr, false ) {
        }

        public override string ToString() {
            return this[ TzFiscalYearFilter.name ].StringTrimValue;
        }
    }
}
