using System;

namespace Obbenix.Core.Infrastructure.Model
{
    // Bericht eines Mandanten; FiscalYearFID -1: für alle Geschäftsjahre
    public class Report
    {
        public Guid ReportID { get; set; }
        public int ClientFID { get; set; }
        public int FiscalYearFID { get; set; } = -1;
        public int ReportType { get; set; }
    }

    // Berichtsdatei je Berichtssprache
    public class ReportBody
    {
        public Guid ReportBodyID { get; set; } = Guid.NewGuid();
        public Guid ReportFID { get; set; }
        public int RepLanguageFID { get; set; }
        public string Name { get; set; }
        public byte[] Reportbody { get; set; }
        public bool IsShowProperties { get; set; }
        public bool IsWithoutFrames { get; set; }
    }
}
