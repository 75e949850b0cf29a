/*
 * Carries only the fiscal-year FID under the Map name Current, with the same property name as in
 * the Current class.
 */
using TelneZa.Network;
using TelneZa.Mapper;

namespace TelneZa.Models
{
    [Map(name: "Current")]
    internal class SetCurrentFiscalYear
    {
        public int currFiscalYearFID { get; set; }

        public SetCurrentFiscalYear() { }
    }
}
