/*
 * Holds a single boolean setting that is set once in the constructor and is read-only afterwards.
 */
namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class CamtParsingSettings
    {
        public CamtParsingSettings(bool valueDateAsDocDate)
        {
            ValueDateAsDocDate = valueDateAsDocDate;
        }

        public bool ValueDateAsDocDate { get; }
    }
}
