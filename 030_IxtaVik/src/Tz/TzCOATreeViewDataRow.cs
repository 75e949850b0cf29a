/*
 * Row of the chart-of-accounts tree view, whose integer type column is exposed as TzTreeItemType
 * and decides how the node is labelled. ToString gives the name alone for comment and result items
 * and "code - name" for all others, unless ToStringMethod replaces it. ToStringDependentName2Usage
 * also adds the second name.
 */
using System;
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.COATreeView )]
    public class TzCOATreeViewDataRow : TzDataRow {
        public TzCOATreeViewDataRow() { }
        public TzCOATreeViewDataRow( DataRow dr ) : base( dr ) { }

        public TzTreeItemType Type {
            get { return ( TzTreeItemType ) this[ TzCOATreeViewFilter.type ].IntValue; }
            set { this[ TzCOATreeViewFilter.type ].Value = ( int ) value; }
        }

        /// <summary>
        /// Example: code 1000, name Cash, name2 Bank and name2usage false give "1000 - Cash  Bank"
        /// with two spaces, and with name2usage true the result is "1000 - Cash". A result item
        /// always gets the slash, so an empty name2 yields "Cash/".
        /// </summary>
        public string ToStringDependentName2Usage() {
            string localName2 = this[ TzCOATreeViewFilter.name2 ].StringTrimValue;

            if ( Type == TzTreeItemType.Comment ) {
                return this[ TzCOATreeViewFilter.name ].StringTrimValue;
            }
            else if ( Type == TzTreeItemType.Result ) {
                return this[ TzCOATreeViewFilter.name ].StringTrimValue + "/" + localName2;
            }
            else if ( this[ TzCOATreeViewFilter.name2usage ].BooleanValue == false ) {
                return this[ TzCOATreeViewFilter.code ].StringTrimValue + " - " +
                        this[ TzCOATreeViewFilter.name ].StringTrimValue + ( string.IsNullOrEmpty( localName2 ) ? "" : "  " + localName2 );
            }
            else {
                return this[ TzCOATreeViewFilter.code ].StringTrimValue + " - " +
                        this[ TzCOATreeViewFilter.name ].StringTrimValue;
            }
        }

        public override string ToString() {
            if ( ToStringMethod != null ) return ToStringMethod( this );

            if ( Type == TzTreeItemType.Comment || Type == TzTreeItemType.Result ) {
                return this[ TzCOATreeViewFilter.name ].StringTrimValue;
            }
            else {
                return this[ TzCOATreeViewFilter.code ].StringTrimValue + " - " + this[ TzCOATreeViewFilter.name ].StringTrimValue;
            }
        }
    }
}
