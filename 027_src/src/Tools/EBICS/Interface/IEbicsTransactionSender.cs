/*
 * Sends one EBICS TransactionRequest asynchronously and yields its TransactionResponse.
 */
using System.Threading.Tasks;

namespace LanviRa.EBICS
{
    public interface IEbicsTransactionSender
    {
        Task<TransactionResponse> SendAsync(TransactionRequest request);
    }
}
