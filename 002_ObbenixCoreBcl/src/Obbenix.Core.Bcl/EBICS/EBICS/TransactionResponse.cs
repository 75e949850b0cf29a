/*
 * Holds the response XML for a request; constructing it sets the request's Response to this
 * instance and replaces any earlier one.
 */
namespace LanviRa.EBICS
{
    public class TransactionResponse
    {
        public TransactionRequest Request { get; }
        public string XML { get; }

        public TransactionResponse(TransactionRequest request, string responseXML)
        {
            request.Response = this;

            this.Request = request;
            this.XML = responseXML;
        }
    }
}
