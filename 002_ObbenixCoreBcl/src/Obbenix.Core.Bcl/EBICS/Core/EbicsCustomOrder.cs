namespace LanviRa.EBICS
{
    /// <summary>
    /// Auftrag mit frei gewählter Auftragsart (z.B. XE2, Z53, FUL, BTD)
    /// </summary>
    public abstract class EbicsCustomOrder : EbicsOrder
    {
        private readonly string _orderTypeString;

        protected EbicsCustomOrder(string orderTypeString, EBICSBankSettings settings)
            : base(settings)
        {
            _orderTypeString = orderTypeString;
        }

        public override string OrderTypeString
        {
            get { return _orderTypeString; }
        }
    }

    /// <summary>
    /// Download-Auftrag: die Bank liefert die Daten verschlüsselt und komprimiert (DZHNN)
    /// </summary>
    public class EbicsDownloadOrder : EbicsCustomOrder
    {
        public EbicsDownloadOrder(string orderTypeString, EBICSBankSettings settings, EbicsStandartParameters parameters)
            : base(orderTypeString, settings)
        {
            OrderParameters = parameters;
        }

        public override OrderAttributeType OrderAttribute
        {
            get { return OrderAttributeType.DZHNN; }
        }

        public override bool IsUpload
        {
            get { return false; }
        }
    }
}
