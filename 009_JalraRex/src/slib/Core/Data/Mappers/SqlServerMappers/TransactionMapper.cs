/*
 * Converts between a domain Transaction and a TZ_IVOUCHER data row. The first Map writes the
 * header fields one per column and stores the type enum as its integer value. The second Map reads
 * those columns back and rebuilds the transaction through Transaction.Load, together with postings
 * the caller has already loaded.
 */
using IxtaVik;

namespace JalraRex.Core.Data.Mappers
{
    public class TransactionMapper
    {
        public TzDataRow Map(Obbenix.Core.Domain.Transactions.Transaction transation)
        {
            TzDataRow dr = new TzDataRow(TzTable.TZ_IVOUCHER);

            dr[TzTransactionFilter.TZ_IVOU_GUID].Value     = transation.Id;
            dr[TzTransactionFilter.TZ_IVOU_NUM].Value      = transation.DocumentNumber;
            // This is stored as an int, and the reading Map casts it back to TransactionType, so
            // the numeric enum values must stay stable.
            dr[TzTransactionFilter.TZ_IVOU_TYPE].Value     = (int)transation.Type;
            dr[TzTransactionFilter.TZ_IVOU_IDTYPE].Value   = transation.DocType;
            dr[TzTransactionFilter.TZ_IVOU_DATE].Value     = (System.DateTime)transation.Date;
            dr[TzTransactionFilter.TZ_IVOU_MODIFYDATE].Value= transation.ModifyDate;
            dr[TzTransactionFilter.TZ_IVOU_CREATDATE].Value= transation.CreationDate;
            dr[TzTransactionFilter.TZ_IVOU_ICONFIRM].Value = transation.Confirmed;
            dr[TzTransactionFilter.TZ_IVOU_IDELETE].Value  = transation.Deleted;
            dr[TzTransactionFilter.TZ_IVOU_BARCODE].Value  = transation.BarCode;
            dr[TzTransactionFilter.TZ_IVOU_DOCUMENT].Value = transation.HasDocument;

            return dr;
        }

        public Obbenix.Core.Domain.Transactions.Transaction Map(TzDataRow dr, System.Collections.Generic.IEnumerable<Obbenix.Core.Domain.Transactions.Posting> postings)
        {
            // The id is taken from the row's Guid property. The arguments are positional, so their
            // order must match Load's parameters. The document date is read with DateValue, while
            // the modify and creation stamps use DateTimeValue.
            return Obbenix.Core.Domain.Transactions.Transaction.Load(dr.Guid,
                       (Obbenix.Core.Domain.Shared.ValueObjects.TransactionType) dr[TzTransactionFilter.TZ_IVOU_TYPE].IntValue,
                       dr[TzTransactionFilter.TZ_IVOU_NUM].IntValue,
                       dr[TzTransactionFilter.TZ_IVOU_DATE].DateValue,
                       dr[TzTransactionFilter.TZ_IVOU_IDTYPE].StringTrimValue,
                       dr[TzTransactionFilter.TZ_IVOU_MODIFYDATE].DateTimeValue,
                       dr[TzTransactionFilter.TZ_IVOU_CREATDATE].DateTimeValue,
                       dr[TzTransactionFilter.TZ_IVOU_BARCODE].StringTrimValue,
                       dr[TzTransactionFilter.TZ_IVOU_DOCUMENT].BooleanValue,
                       dr[TzTransactionFilter.TZ_IVOU_ICONFIRM].BooleanValue,
                       postings
           );
        }
    }
}
