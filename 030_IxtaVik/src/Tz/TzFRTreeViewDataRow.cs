/*
 * Row of the financial-report tree view that acts as an ITzDBTreeNode and exposes its id, parent
 * id and sibling order as int properties. GetSummaryFields names result and formulaType as the
 * fields AddSummary accumulates, GetParentFields names isFound, and GetDataRow creates a new empty
 * row of this type.
 */
using System;

namespace IxtaVik {
    [TzTableName( TzTable.FRTreeView )]
    public class TzFRTreeViewDataRow : TzDataRow, ITzDBTreeNode {
        public int ItemID {
            get { return this[ TzFRTreeViewFilter.frTreeViewID ].IntValue; }
            set { this[ TzFRTreeViewFilter.frTreeViewID ].Value = value; }
        }

        public int ParentItemFID {
            get { return this[ TzFRTreeViewFilter.parentItemFID ].IntValue; }
            set { this[ TzFRTreeViewFilter.parentItemFID ].Value = value; }
        }

        public int ItemOrder {
            get { return this[ TzFRTreeViewFilter.itemOrder ].IntValue; }
            set { this[ TzFRTreeViewFilter.itemOrder ].Value = value; }
        }

        /// <summary>
        /// Held per instance, so the first formulaType summary can adopt its value once; after
        /// that, only a mismatch changes the field.
        /// </summary>
        bool isFirstAccessed = true;

        public TzDataRow GetDataRow() {
            return new TzFRTreeViewDataRow();
        }

        public Enum[] GetSummaryFields() {
            return new Enum[] { TzFRTreeViewFrnFilter.result, TzFRTreeViewFrnFilter.formulaType };
        }

        public void AddSummary( Enum field, object value ) {
            if ( field.Equals( TzFRTreeViewFrnFilter.result ) ) {
                // The value must be a boxed decimal, because the cast throws for any other boxed
                // type.
                this[ TzFRTreeViewFrnFilter.result ].Value = this[ TzFRTreeViewFrnFilter.result ].DecimalValue + ( decimal ) value;
            }

            if ( field.Equals( TzFRTreeViewFrnFilter.formulaType ) ) {
                // Example: summaries 2 then 2 leave the field at 2, while 2 then 3 reset it to 0.
                // It stays 0 afterwards, because the first-access branch never runs again.
                if ( this[ TzFRTreeViewFrnFilter.formulaType ].IntValue == 0 && isFirstAccessed ) {
                    this[ TzFRTreeViewFrnFilter.formulaType ].Value = value;
                    isFirstAccessed = false;
                }

                if ( !this[ TzFRTreeViewFrnFilter.formulaType ].IntValue.Equals( value ) ) {
                    this[ TzFRTreeViewFrnFilter.formulaType ].Value = 0;
                }
            }
        }

        public Enum[] GetParentFields() {
            return new Enum[] { TzFRTreeViewFrnFilter.isFound };
        }
    }
}
