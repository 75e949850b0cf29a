/*
 * Pairs SvcLvl and LclInstrm for PmtTpInf; both start null.
 */
namespace ZALVILIX
{
    public class DebtorPaymentType
    {
        public DebtorServiceLevel SvcLvl { get; set; } 
        public DebtorInstrument LclInstrm { get; set; }
    }
}
