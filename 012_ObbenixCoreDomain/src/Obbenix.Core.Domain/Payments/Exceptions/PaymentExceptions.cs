/*
 * Defines payment-run exceptions, each thrown with a fixed message and no extra data.
 */
namespace Obbenix.Core.Domain.Payments
{

    public class PaymentRunAlreadyConfirmedException : DomainException
    {
        /// <summary>
        /// A parameterless constructor keeps the message constant, so callers cannot vary it.
        /// </summary>
        public PaymentRunAlreadyConfirmedException() : base("Payment run already confirmed")
        {

        }
    }

    public class PaymentRunAlreadyUnConfirmedException : DomainException
    {
        /// <summary>
        /// This is the counterpart to the already-confirmed case.
        /// </summary>
        public PaymentRunAlreadyUnConfirmedException() : base("Payment run already not confirmed")
        {

        }

    }
}
