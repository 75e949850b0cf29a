/*
 * Row of the client table that exposes the trimmed name and the GUID; ToString returns Name, and
 * the static NameStringMethod gives the same trimmed name for any row handed to it.
 */
using System;
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.Client )]
    public class TzClientDataRow : TzDataRow {
        public TzClientDataRow() {
        }
        public TzClientDataRow( DataRow dr ) : base( dr ) {
        }

        public override string ToString() {
            return Name;
        }

        public string Name {
            get { return this[ TzClientFilter.name ].StringTrimValue; }
        }

        public Guid GUID {
            get { return this[ TzClientFilter.GUID ].GuidValue; }
        }

        public static string NameStringMethod( TzDataRow row ) {
            return row[ TzClientFilter.name ].StringTrimValue;
        }
    }
}
