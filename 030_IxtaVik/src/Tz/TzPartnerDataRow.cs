/*
 * Row type tagged with TzTable.Partner that can be built empty, from a System.Data DataRow, or
 * from another TzDataRow, and whose ToString returns its name entry.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.Partner )]
    public class TzPartnerDataRow : TzDataRow {
        public TzPartnerDataRow() {
        }
        public TzPartnerDataRow( DataRow dr ) : base( dr ) {
        }
        /// <summary>
        /// Forwards the given row to the base constructor together with false as the second
        /// argument.
        /// </summary>
        public TzPartnerDataRow( TzDataRow dr ) : base( dr, false ) {
        }

        public override string ToString() {
            return this[ TzPartnerFilter.name ].StringTrimValue;
        }
    }
}
