/*
 * Carries only the VAT-period FID under the Map name Current, matching the currVatPeriodFID
 * property of the Current class.
 */
using TelneZa.Network;
using TelneZa.Mapper;

namespace TelneZa.Models
{
    [Map(name: "Current")]
    internal class SetCurrentVATPeriod
    {
        public int currVatPeriodFID { get; set; }

        public SetCurrentVATPeriod() { }
    }
}
