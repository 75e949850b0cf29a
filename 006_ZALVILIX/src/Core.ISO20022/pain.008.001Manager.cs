
/*
 * Maps a debtor payment's service level and instrument onto the codes of a dynamic direct-debit
 * instruction; only the non-DD branch passes the creditor agent's institution ID on to
 * OnSetFinInstID.
 */
namespace ZALVILIX
{
    public abstract partial class pain_008_001Manager : XmlDocumentManager
    {
        protected virtual void OnSetPmtTpInf(dynamic instruction, DebtorPayment payment)
        {
            // Any service level other than DD takes the else branch.
            if (payment.PmtTpInf.SvcLvl == DebtorServiceLevel.DD)
            {
                instruction.PmtTpInf.SvcLvl.Item = "CHDD";

                // Every instrument other than B2B gets DDCOR1.
                if (payment.PmtTpInf.LclInstrm == DebtorInstrument.B2B)
                {
                    instruction.PmtTpInf.LclInstrm.Item = "DDB2B";
                }
                else
                {
                    instruction.PmtTpInf.LclInstrm.Item = "DDCOR1";
                }

                instruction.CdtrAgt.FinInstnId.ClrSysMmbId.MmbId = "09000";
                // Returning here skips OnSetFinInstID, so the fixed member ID set above stays as
                // written.
                return;
            }
            else
            {
                instruction.PmtTpInf.SvcLvl.Item = "CHTA";

                if (payment.PmtTpInf.LclInstrm == DebtorInstrument.B2B)
                {
                    instruction.PmtTpInf.LclInstrm.Item = "BDD";
                }
                else
                {
                    instruction.PmtTpInf.LclInstrm.Item = "LSV+";
                }
            }

            OnSetFinInstID(instruction.CdtrAgt.FinInstnId, payment);
        }
        
    }
}
