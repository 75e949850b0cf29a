using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO to create or update a supplier.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class SupplierUpsertMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        public SupplierMsgDto Supplier { get; set; }
    }
}
