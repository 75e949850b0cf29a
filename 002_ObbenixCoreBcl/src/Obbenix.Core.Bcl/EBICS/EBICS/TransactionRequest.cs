/*
 * Pairs request XML with the transaction it came from and the response linked to it later. The
 * transaction constructor generates the XML once and stores it as an immutable string.
 */
namespace LanviRa.EBICS
{
    public class TransactionRequest
    {
        public EbicsTransaction Transaction { get; }
        public string XML { get; }
        /// <summary>
        /// Set by the TransactionResponse constructor.
        /// </summary>
        public TransactionResponse Response { get; internal set; }

        public TransactionRequest(EbicsTransaction transaction) : this(transaction.GenerateXml())
        {
            this.Transaction = transaction;
        }

        public TransactionRequest(string requestXML)
        {
            this.XML = requestXML;
        }
    }
}
