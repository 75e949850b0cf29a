/*
 * Delete payload naming one supplier by number within the tenant given by TenantGuid.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO to delete a supplier identified by the provided supplier number. If the supplier number does not match, nothing should be done but sending a warning text in the confirmation message. If the SupplierNumber is NOT provided (or is empty), ALL supplier of a specific TENANT should be deleted. It is up to the consumer, what DELETE means, e.g. IxteRio usually does NOT delete objects but marks them as archived instead.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class SupplierDeleteMsgDto : IxteRioMsgDtoBase
    {
        /// <summary>
        /// No validation attribute applies here, so both null and empty pass. Per the class
        /// description, either one widens the delete to every supplier of the tenant.
        /// </summary>
        public string SupplierNumber { get; set; }
    }
}
