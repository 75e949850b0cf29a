/*
 * Payment term payload: a short code, readable text and the number of days used to compute due
 * dates, scoped by the inherited TenantGuid.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO describing a payment term for a customer or an invoice. Usually payment terms are defined by tenant and can be used for customers (debors) and suppliers (creditors). This depends on the accounting system.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymentTermMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("Short code for the payment term, e.g. 10DNet, etc.")]
        public string Code { get; set; }

        [Required]
        [Description("Human readable description of the payment term, e.g. 10 days net.")]
        public string Description { get; set; }

        /// <summary>
        /// Being a non-nullable int, [Required] accepts an omitted value as 0. With DueDays 10, an
        /// invoice dated day N falls due on day N+10.
        /// </summary>
        [Required]
        [Description("The term in days as an integer as needed to calculate due dates.")]
        public int DueDays { get; set; }
    }
}
