/*
 * Recurrent posting row with an auto-property LinkTag that is kept outside the row's columns.
 */
namespace IxtaVik {
    [TzTableName( TzTable.RecurrentPosting )]
    public class TzRecurrentPostingDataRow : TzDataRow {
        public object LinkTag { get; set; }

        public TzRecurrentPostingDataRow() { }
    }
}
