using System;

namespace ZALVILIX
{
    /// <summary>
    /// Eine Lastschrift eines pain.008-Auftrags (009 OnPayment.CreateOrderRecord füllt sie)
    /// </summary>
    public interface IDebtorPaymentDetail
    {
        string InstrId { get; set; }
        string EndToEndId { get; set; }
        decimal Amount { get; set; }
        string CurrencyCode { get; set; }
        Bank DbtrAgt { get; set; }
        Party Dbtr { get; set; }
        Account DbtrAcct { get; set; }
        string MndtId { get; set; }
        DateTime DtOfSgntr { get; set; }
        RemittanceInformation RmtInf { get; set; }
    }
}
