/*
 * Data row with an int ID and a name, seen by COM only through IReportJob. Its Map names are
 * "ReportCollection" and "reportCollectionID", not taken from the class name.
 */
using System;
using System.Runtime.InteropServices;
using static TelneZa.Types;

namespace TelneZa
{
    [ComVisible(true), Guid("83C12AC5-2C6B-409F-979E-96DCD015F37A"), ClassInterface(ClassInterfaceType.None)]
    [Map("ReportCollection")]
    public class ReportJob : TzDataRow<int>, IReportJob
    {
        [Map("reportCollectionID")]
        public override int ID { get => base.ID; set => base.ID = value; }
        [Map("name")]
        public string Name { get; set; }
    }
}
