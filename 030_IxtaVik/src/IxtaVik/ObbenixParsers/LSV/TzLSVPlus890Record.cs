/*
 * Builds the fixed-width line for an 890 record from the base record's helpers.
 */
using System;

namespace IxtaVik {
    public class TzLSVPlus890Record : TzLSVPlusRecord {
        
        public TzLSVPlus890Record(string senderID, string lsvID, DateTime creationDate, int sequenceNum) : base(senderID, lsvID, creationDate, sequenceNum) {
        }

        public override TzLSVTransactionType TransactionType {
            get {
                return TzLSVTransactionType.TA890;
            }
        }

        /// <summary>
        /// Contains only type, creation date, sender ID, sequence number, currency and a 16-wide
        /// amount.
        /// </summary>
        protected override string OnGetString() {
            return (GetTypeString() + "0" +
                CreationDate.ToString(TzLSVConstants.DATE_FORMAT) +
                GetStrFixLen(SenderID, 5, TzLSVConstants.SPACE, false) + 
                GetStrFixLen(SequenceNum.ToString(), 7, TzLSVConstants.ZERO, true) + 
                GetCurrenyString() +
                GetAmountString(Amount, 16)
                );
        }
    }
}
