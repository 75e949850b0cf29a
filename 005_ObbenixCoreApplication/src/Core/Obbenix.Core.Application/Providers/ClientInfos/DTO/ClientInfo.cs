/*
 * Client's key currency and VAT flag; Currency is compared against account currencies.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Application.Providers.ClientInfos.DTO
{
    public class ClientInfo
    {
        public Currency Currency { get; set; }
        public bool IsVatRequired { get; set; }
    }
}
