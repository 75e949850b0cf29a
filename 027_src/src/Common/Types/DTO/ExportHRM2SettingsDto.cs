/*
 * Holds the five area ID selections used for an export.
 */
using System.Linq;

namespace DradeRia.Types.DTO
{
    public class ExportHRM2SettingsDto
    {
        public string BilanzAreaID { get; set; }

        public string ERAreaID { get; set; }

        public string IRAreaID { get; set; }

        public string AGERAreaID { get; set; }

        public string AGIRAreaID { get; set; }

        public bool IsValid()
        {
            // Valid only when all five IDs are non-null, and empty strings pass; for example, a
            // null ERAreaID leaves four entries, which gives false.
            return new[] { BilanzAreaID, ERAreaID, IRAreaID, AGERAreaID, AGIRAreaID }.Where(i => i != null).ToArray().Length == 5;
        }
    }
}
