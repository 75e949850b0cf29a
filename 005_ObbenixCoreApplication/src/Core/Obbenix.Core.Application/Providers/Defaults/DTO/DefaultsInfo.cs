/*
 * Default cash, cost and revenue account codes, each held as a plain settable string.
 */
namespace Obbenix.Core.Application.Providers.Defaults.DTO
{
    public class DefaultsInfo
    {
        public string CashAccountCode { get; set; }
        public string CostAccountCode { get; set; }
        public string RevenueAccountCode { get; set; }
    }
}
