/*
 * Groups a Pain and a Camt Specification into one object with two independently settable
 * properties.
 */
namespace MelroVik.Client.Services.Masterdata.DTO
{
    public class Specifications
    {
        public Specification PainSpecification { get; set; }

        public Specification CamtSpecification { get; set; }
    }
}
