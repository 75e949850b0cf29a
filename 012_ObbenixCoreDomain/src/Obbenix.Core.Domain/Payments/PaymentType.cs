/*
 * Numbers three payment kinds starting at 1, so the default value 0 matches none of them.
 */
namespace Obbenix.Core.Domain.Payments
{
    public enum PaymentType
    {
        Manual = 1,
        ESR = 2,
        PaymentRun = 3
    }
}
