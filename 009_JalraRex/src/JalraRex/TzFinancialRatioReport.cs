/*
 * Fills in the shared financial-report base with the FinancialRatio tree type and its own report
 * type, and adds no filter or data logic of its own.
 */
using System;

using TzDBIntf = IxtaVik.IDBInfo;
using TzDBMngr = IxtaVik.TzDBManager;
using TzFilterManager = IxtaVik;
using TzNetIntf = IxtaVik.INetClient;
using TzMng = IxtaVik;
using TzReportTypes = IxtaVik;
using TzRWUtil = IxtaVik;
using TzSQLUtil = IxtaVik;
using SQLTransaction = IxtaVik;
using Rwt = System.Runtime.Serialization.Formatters;
using TzTable = IxtaVik.TzTable;
using TzReportType = IxtaVik.TzReportType;
using TzCommandError = IxtaVik.TzCommandError;
using TzFRTreeType = IxtaVik.TzFRTreeType;

namespace JalraRex
{
    internal class TzFinancialRatioReport : TzFRBaseReport
    {
        /// <summary>
        /// This tree type decides which financial-report tree the base class loads.
        /// </summary>
        protected override TzFRTreeType FRTreeType
        {
            get
            {
                return TzFRTreeType.FinancialRatio;
            }
        }

        /// <summary>
        /// Report type under which this report is registered.
        /// </summary>
        internal override TzReportType Type
        {
            get
            {
                return TzReportType.r_197_060;
            }
        }
    }
}
