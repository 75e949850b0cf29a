/*
 * Row of the cost center table whose kind is stored in three boolean columns, isGroup, isProject
 * and the foreign isMethod, and is read or written through the single Type property. ToString
 * shows the untrimmed name, and ToFullString shows the trimmed "code - name" pair.
 */
namespace IxtaVik {
    [TzTableName( TzTable.CostCenter )]
    public class TzCostCenterDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzCostCenterFilter.name ].StringValue;
        }

        public string ToFullString() {
            // Returns empty only when both code and name are empty. If only one is set, the
            // separator stays, so code K1 with no name gives "K1 - ".
            if ( !( TzIxtaVikHelper.IsEmpty( this[ TzCostCenterFilter.code ].StringTrimValue ) && TzIxtaVikHelper.IsEmpty( this[ TzCostCenterFilter.name ].StringTrimValue ) ) ) {
                return this[ TzCostCenterFilter.code ].StringTrimValue + " - " + this[ TzCostCenterFilter.name ].StringTrimValue;
            }
            else {
                return string.Empty;
            }
        }

        public TzCostCenterType Type {
            get {
                bool isGroup = this[ TzCostCenterFilter.isGroup ].BooleanValue;
                bool isProject = this[ TzCostCenterFilter.isProject ].BooleanValue;
                bool isMethod = this[ TzCostCenterFrnFilter.isMethod ].BooleanValue;

                // The flags are checked in this order, so a row with several flags set reports the
                // first one: isGroup and isProject both true yields CostCenterGroup.
                if ( isGroup ) return TzCostCenterType.CostCenterGroup;
                if ( isProject ) return TzCostCenterType.Project;
                if ( isMethod ) return TzCostCenterType.CostCenterMethod;
                return TzCostCenterType.CostCenter;
            }
            set {
                // Every branch writes all three flags and leaves at most one of them true, so
                // reading Type back returns the value just set. Any other value clears all three
                // flags, which reads back as CostCenter.
                if ( value == TzCostCenterType.Project ) {
                    this[ TzCostCenterFilter.isGroup ].Value = false;
                    this[ TzCostCenterFilter.isProject ].Value = true;
                    this[ TzCostCenterFrnFilter.isMethod ].Value = false;
                }
                else if ( value == TzCostCenterType.CostCenterGroup ) {
                    this[ TzCostCenterFilter.isGroup ].Value = true;
                    this[ TzCostCenterFilter.isProject ].Value = false;
                    this[ TzCostCenterFrnFilter.isMethod ].Value = false;
                }
                else if ( value == TzCostCenterType.CostCenterMethod ) {
                    this[ TzCostCenterFilter.isGroup ].Value = false;
                    this[ TzCostCenterFilter.isProject ].Value = false;
                    this[ TzCostCenterFrnFilter.isMethod ].Value = true;
                }
                else {
                    this[ TzCostCenterFilter.isGroup ].Value = false;
                    this[ TzCostCenterFilter.isProject ].Value = false;
                    this[ TzCostCenterFrnFilter.isMethod ].Value = false;
                }
            }
        }

        public TzCostCenterDataRow() { }
    }
}
