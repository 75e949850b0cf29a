/*
 * Reuses the payables order report, changing only the reported type to EZAG journal.
 */
using IxtaVik;

namespace JalraRex
{
   internal class TzEZAGJournalReport : TzPayablesOrderReport
   {
      internal override TzReportType Type
      {
         get
         {
            return TzReportType.EZAGJournal;
         }
      }
   }
}
