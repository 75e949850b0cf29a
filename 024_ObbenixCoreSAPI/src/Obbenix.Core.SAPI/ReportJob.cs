/*
 * Wraps a row of the report collection table as a report job, exposing its id and trimmed name;
 * the id is reachable only through IReportJob.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    [Guid("4F6B67C4-DD5D-425C-A881-0E912B26DBB2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ReportJob : TzDataRow, IReportJob
    {
        /// <summary>
        /// The backing table is ReportCollection, not a table named after this class.
        /// </summary>
        public ReportJob()
            : base(TzTable.ReportCollection)
        {
        }
        #region IReportJob Members

        int IReportJob.ID
        {
            get { return this[TzReportCollectionFilter.reportCollectionID].IntValue; }
            set { this[TzReportCollectionFilter.reportCollectionID].Value = value; }
        }

        public string Name
        {
            get { return this[TzReportCollectionFilter.name].StringTrimValue; }
            set { this[TzReportCollectionFilter.name].Value = value; }
        }

        #endregion
    }
}
