/*
 * General-ledger posting view. In static mode the transaction base class sorts by modifyDate, and
 * in non-static mode it can switch the sort to docDate. Last-entries filtering uses
 * transactionFID.
 */
namespace IxtaVik {
    using System;

    public class TzDataViewPosting : TzDataViewTransaction {
        public TzDataViewPosting()
            : base(TzTable.Posting, TzDataViewEnum.Posting, typeof(TzPostingDataView), TzHelpTopic.Hauptbuch_general_ledger) {
        }

        protected override Enum OnGetImmediateField() {
            return TzPostingFilter.transactionFID;
        }

        /// <summary>
        /// True makes the base class set TopValue to 100 when entering static mode while it is 0,
        /// and reset it to 0 when leaving.
        /// </summary>
        protected override bool SetTopValue {
            get { return true; }
        }

        protected override Enum EntyPKEY {
            get { return TzPostingDataView.transactionFID; }
        }

        protected override Enum StaticOrderField {
            get { return TzPostingDataView.modifyDate; }
        }

        protected override Enum NotStaticOrderField {
            get { return TzPostingDataView.docDate; }
        }
    }
}
