/*
 * Row type tagged with TzTable.MandaLink, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.MandaLink )]
    public class TzMandaLinkDataRow : TzDataRow {
        public TzMandaLinkDataRow() { }
    }
}
