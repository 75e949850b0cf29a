/*
 * Carries only the client FID under the Map name Current, the same name the fiscal-year and
 * VAT-period classes use.
 */
using TelneZa.Network;
using TelneZa.Mapper;

namespace TelneZa.Models
{
    [Map(name: "Current")]
    internal class SetCurrentClient
    {
        public int currClientFID { get; set; }

        public SetCurrentClient() { }
    }
}
