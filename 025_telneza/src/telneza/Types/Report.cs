/*
 * Data row for a report with a Guid ID and Map column names, seen by COM only through IReport. Its
 * Type property maps to the column "reportType".
 */
using System;
using System.Runtime.InteropServices;
using static TelneZa.Types;

namespace TelneZa
{
    [ComVisible(true), Guid("92286899-6D5A-4EED-9D48-40AE0F9713EA"), ClassInterface(ClassInterfaceType.None)]
    [Map("Report")]
    public class Report : TzDataRow<Guid>, IReport
    {
        [Map("reportID")]
        public override Guid ID { get => base.ID; set => base.ID = value; }
        [Map("name")]
        public String Name { get; set; }
        [Map("reportType")]
        public int Type { get; set; }
    }
}
