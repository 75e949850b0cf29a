/*
 * Row type tagged with TzTable.Party that can be built empty, from a System.Data DataRow, or from
 * another TzDataRow, and whose ToString returns its name entry.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.Party )]
    public class TzPartyDataRow : TzDataRow {
        public TzPartyDataRow() {
        }
        public TzPartyDataRow( DataRow dr ) : base( dr ) {
        }
        /// <summary>
        /// Forwards the given row to the base constructor together with false as the second
        /// argument.
        /// </summary>
        public TzPartyDataRow( TzDataRow dr ) : base( dr, false ) {
        }

        public override string ToString() {
            return this[ TzPartyFilter.name ].StringTrimValue;
        }
    }
}
