/*
 * Reuses the payables order report, changing only the reported type to receivables DTA journal.
 */
using IxtaVik;

namespace JalraRex
{
   internal class TzDTAJournalReport : TzPayablesOrderReport
   {
      internal override TzReportType Type
      {
         get
         {
            return TzReportType.ReceivablesDTAJournal;
         }
      }
   }
}
