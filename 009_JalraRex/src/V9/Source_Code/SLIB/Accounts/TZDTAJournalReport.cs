using System;
using JalraRex.XmlReports;
using combit.ListLabel28;
using combit.ListLabel28.DataProviders;
using IxtaVik;
using IxtaVik.Full;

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
