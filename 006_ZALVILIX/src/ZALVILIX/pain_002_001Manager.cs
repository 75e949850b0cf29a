/*
 * Reads a payment status report from a dynamically typed document into one group record and a list
 * of payment records, each carrying its transaction statuses, and merges reports about the same
 * original message. The constructor fills both from the document held by the base class, so the
 * properties are populated as soon as the object exists. Merge takes a second manager whose
 * original message id must match. It appends payments it has not seen, and replaces known ones
 * when the other report is newer. On a tie it replaces them when the other report's status ranks
 * earlier in statusRank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ZALVILIX
{
    public abstract class pain_002_001Manager : XmlDocumentManager
    {
        #region Variables
        private IOriginalGroupInformation _groupInformation;
        /// <summary>
        /// Created here and only cleared before filling, so it is never null; PaymentsInformation
        /// returns this same list, and Merge edits it in place.
        /// </summary>
        private List<IOriginalPaymentInformation> _paymentsInformation = new List<IOriginalPaymentInformation>();
        #endregion Variables

        #region Constructors

        /// <summary>
        /// The argument is cast to object because a constructor initializer cannot be dynamically
        /// dispatched. FillFromDocument then reads Document, which the base constructor must
        /// already have set.
        /// </summary>
        public pain_002_001Manager(dynamic document)
            : base((object)document)
        {
            FillFromDocument();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Defines the order for comparing statuses, where a lower index wins: RJCT outranks
        /// everything and RCVD ranks last. A status missing from this list has IndexOf -1 and so
        /// outranks every listed status.
        /// </summary>
        private static List<TransactionStatusCode> statusRank = new List<TransactionStatusCode>
        {
            TransactionStatusCode.RJCT,
            TransactionStatusCode.PART,
            TransactionStatusCode.ACWC,
            TransactionStatusCode.ACCP,
            TransactionStatusCode.ACSP,
            TransactionStatusCode.ACTC,
            TransactionStatusCode.ACSC,
            TransactionStatusCode.PDNG,
            TransactionStatusCode.RCVD,
        };

        #endregion Methods

        #region Properties

        public IOriginalGroupInformation GroupInformation
        {
            get { return _groupInformation ; }
        }

        public List<IOriginalPaymentInformation> PaymentsInformation
        {
            get { return _paymentsInformation; }
        }

        #endregion Properties

        #region Private methods

        private void FillFromDocument()
        {
            _groupInformation = new OriginalGroupInformation();
            // GrpSts is optional, so when it is absent the group status keeps its default value.
            if (Document.CstmrPmtStsRpt.OrgnlGrpInfAndSts.GrpSts != null)
            {
                _groupInformation.GrpSts = this.GetEnumValue(_groupInformation.GrpSts, Document.CstmrPmtStsRpt.OrgnlGrpInfAndSts.GrpSts);
            }
            _groupInformation.OrgnlMsgId = Document.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlMsgId;
            _groupInformation.OrgnlMsgNmId = Document.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlMsgNmId;
            // The creation time comes from the report's own header, not from the original group,
            // and Merge uses it to decide which report is newer.
            _groupInformation.CreDtTm = Document.CstmrPmtStsRpt.GrpHdr.CreDtTm;
            _groupInformation.StatusResason = this.GetStatusReason(Document.CstmrPmtStsRpt.OrgnlGrpInfAndSts.StsRsnInf);

            _paymentsInformation.Clear();
            foreach (dynamic p in Document.CstmrPmtStsRpt.OrgnlPmtInfAndSts)
            {
                IOriginalPaymentInformation paymentInfo = new OriginalPaymentInformation();
                paymentInfo.OrgnlPmtInfId = p.OrgnlPmtInfId;
                paymentInfo.PmtInfSts = this.GetEnumValue(paymentInfo.PmtInfSts, p.PmtInfSts);
                paymentInfo.StatusReason = this.GetStatusReason(p.StsRsnInf);

                foreach (dynamic t in p.TxInfAndSts)
                {
                    IPaymentDetailInformation paymentDetailInfo = new PaymentDetailInformation();
                    paymentDetailInfo.OrgnlEndToEndId = t.OrgnlEndToEndId;
                    paymentDetailInfo.TxSts = this.GetEnumValue(paymentDetailInfo.TxSts, t.TxSts);
                    paymentDetailInfo.StatusReason = this.GetStatusReason(t.StsRsnInf);

                    paymentInfo.TxInfAndSts.Add(paymentDetailInfo);
                }

                _paymentsInformation.Add(paymentInfo);
            }
        }
        /// <summary>
        /// Joins every AddtlInf text from all reason entries with commas. An entry's Rsn.Item is
        /// used only while the gathered text is still blank. For example, entries {AddtlInf: [],
        /// Rsn: AC01} and {AddtlInf: ["x"]} give "AC01,x". Entries {AddtlInf: ["a"]} and {Rsn:
        /// AC01} give just "a". No entries give an empty string.
        /// </summary>
        private string GetStatusReason(dynamic stsRsnInf)
        {
            string statusReason = string.Empty;
            string separator = string.Empty;
            foreach (var member in stsRsnInf)
            {
                foreach (string r in member.AddtlInf)
                {
                    statusReason += separator + r;
                    // The comma is switched on only once some non-blank text exists, so leading
                    // blank entries add no separator.
                    if (! string.IsNullOrWhiteSpace(statusReason))
                    {
                        separator = ",";
                    }
                }
                if ( string.IsNullOrWhiteSpace (statusReason) && member.Rsn != null)
                {
                    statusReason += separator + member.Rsn.Item;
                    if (!string.IsNullOrWhiteSpace(statusReason))
                    {
                        separator = ",";
                    }
                }
            }
            return statusReason;
        }
        #endregion

        public void Merge(pain_002_001Manager manager)
        {
            // Merging reports about different original messages is refused with an
            // ArgumentException.
            if (this.GroupInformation.OrgnlMsgId != manager.GroupInformation.OrgnlMsgId)
            {
                throw new ArgumentException("OrgnlMsgId are not equals: " + this.GroupInformation.OrgnlMsgId + " - " + manager.GroupInformation.OrgnlMsgId + " ");
            }

            // GlobalGrpSts is set at most once, from the group status of whichever report has no
            // payment entries, and this report is checked first.
            if (this.GroupInformation.GlobalGrpSts == null)
            {
                if (this.PaymentsInformation.Count == 0)
                {
                    this.GroupInformation.GlobalGrpSts = (TransactionStatusCode)this.GroupInformation.GrpSts;
                }
            }

            if ( this.GroupInformation.GlobalGrpSts == null)
            {
                if (manager.PaymentsInformation.Count == 0)
                {
                    this.GroupInformation.GlobalGrpSts = (TransactionStatusCode)manager.GroupInformation.GrpSts;
                }
            }


            List<IOriginalPaymentInformation> addToList = new List<IOriginalPaymentInformation>();
            List<IOriginalPaymentInformation> removeToList = new List<IOriginalPaymentInformation>();
            // Captured before the loop, because the loop updates the group record; every matched
            // payment is therefore compared against this report's values as they stood before the
            // merge.
            DateTime lastCreDtTm = this.GroupInformation.CreDtTm;
            TransactionStatusCode lastGrpSts = this.GroupInformation.GrpSts;
            foreach (IOriginalPaymentInformation paymentInfo in manager.PaymentsInformation)
            {
                // SingleOrDefault throws if two existing payments share the same OrgnlPmtInfId.
                IOriginalPaymentInformation lastPaymentInfo = this.PaymentsInformation.SingleOrDefault(p => p.OrgnlPmtInfId == paymentInfo.OrgnlPmtInfId);
                if (lastPaymentInfo == null)
                {
                    addToList.Add(paymentInfo);

                    // A new payment can only make the group status more severe. For example, ACSC
                    // has index 6 and RJCT has index 0, so 6 > 0 and GrpSts becomes RJCT.
                    if (statusRank.IndexOf(this.GroupInformation.GrpSts) > statusRank.IndexOf(manager.GroupInformation.GrpSts))
                    {
                        this.GroupInformation.GrpSts = manager.GroupInformation.GrpSts;
                    }
                }
                else
                {
                    // The other report wins if it is newer. If both have the same creation time,
                    // it wins when its group status ranks earlier.
                    if (lastCreDtTm < manager.GroupInformation.CreDtTm || (lastCreDtTm == manager.GroupInformation.CreDtTm
                        && statusRank.IndexOf(lastGrpSts) > statusRank.IndexOf(manager.GroupInformation.GrpSts)))
                    {
                        this.GroupInformation.CreDtTm = manager.GroupInformation.CreDtTm;
                        this.GroupInformation.GrpSts = manager.GroupInformation.GrpSts;
                        addToList.Add(paymentInfo);
                        removeToList.Add(lastPaymentInfo);
                    }
                }
            }

            // Removals and additions are applied only after the loop, so every lookup above
            // searches the list as it was before the merge; replaced entries end up at the end of
            // the list.
            for (int i = 0; i < removeToList.Count; i++)
            {
                this.PaymentsInformation.Remove(removeToList[i]);
            }
            this.PaymentsInformation.AddRange(addToList);
        }
    }
}
