using System;
using System.Collections.Generic;

namespace Obbenix.Core.Common.DTO.Reports
{
    // gespeicherte Berichtsvorlage
    public class Report
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int ReportType { get; set; }
        public bool FiscalYearDependent { get; set; }
        public bool ClientDependent { get; set; }
        public bool WithoutFrame { get; set; }
        public bool ShowProperties { get; set; }
    }

    public class ReportFilter
    {
        // leer: alle Arten
        public int[] Types { get; set; } = new int[0];
    }

    public class ListResult
    {
        public IEnumerable<Report> Reports { get; set; }
    }
}
