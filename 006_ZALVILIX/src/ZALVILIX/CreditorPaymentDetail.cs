/*
 * Describes one credit transfer line inside a batch: identifiers, amount and currency, charge
 * bearer, creditor, ultimate creditor, creditor account and bank, purpose and remittance details.
 * Every nested object is created with the instance, so a fresh detail can be filled without
 * constructing its parts.
 */
namespace ZALVILIX
{
    public class CreditorPaymentDetail : ICreditorPaymentDetail
    {
        private IBank _bank = new Bank();
        private IAccount _account = new Account();
        private IRemittanceInformation remittanceInfo =new RemittanceInformation();
        private IParty _creditor = new Party();
        private IParty _ultimateCreditor = new Party();

        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
        /// <summary>
        /// Amount and CurrencyCode are stored exactly as given; nothing here checks sign, scale or
        /// that the code is valid.
        /// </summary>
        public decimal Amount { get; set; }
        public string CurrencyCode { get; set; }
        public ChargeBearerTypeCode ChrgBr { get; set; }
        public IBank Bank
        {
            get { return _bank; }
            set { _bank = value; }
        }
        public IAccount CdtrAcct
        {
            get { return _account; }
            set { _account = value; }
        }
        public ItemType PurposeType { get; set; }
        public string Purpose { get; set; }

        public IRemittanceInformation RmtInf
        {
            get { return remittanceInfo; }
            set { remittanceInfo = value; }
        }
        public IParty Cdtr
        {
            get { return _creditor; }
            set { _creditor = value; }
        }
        public string LclInstrm { get; set; }
        public string SvcLvl { get; set; }
        /// <summary>
        /// Starts as its own empty Party, separate from Cdtr, so filling one never changes the
        /// other unless the same object is assigned to both.
        /// </summary>
        public IParty UltmtCdtr
        {
            get { return _ultimateCreditor; }
            set { _ultimateCreditor = value; }
        }
        public string UETR { get; set; }
    }
}
