using System;

using TzDBIntf = IxtaVik.IDBInfo;
using TzDBMngr = IxtaVik.TzDBManager;
using TzFilterManager = IxtaVik;
using TzNetIntf = IxtaVik.INetClient;
using TzMng = IxtaVik;
using TzReportTypes = IxtaVik;
using TzExceptMsg = IxtaVik.ITzException;
using TzRWUtil = IxtaVik;
using TzSQLUtil = IxtaVik;
using SQLTransaction = IxtaVik;
using Rwt = System.Runtime.Serialization.Formatters;
using TzReportZipper = IxtaVik.TzReportZipper;
using TzXmlPaperSize = IxtaVik.TzXmlPaperSize;
using TzXmlContainer = IxtaVik.TzXmlContainer;
using TzLongtextParamType = IxtaVik.TzLongtextParamType;
using TzTable = IxtaVik.TzTable;
using TzPrintType = IxtaVik.TzPrintType;
using TzReportType = IxtaVik.TzReportType;
using TzCommandError = IxtaVik.TzCommandError;
using TzFRTreeType = IxtaVik.TzFRTreeType;
using TzPrintExitCode = IxtaVik.TzPrintExitCode;
using TzAccessMode = IxtaVik.TzAccessMode;
using TzLegalEntityType = IxtaVik.TzLegalEntityType;
using TzXmlOrientationType = IxtaVik.TzXmlOrientationType;

namespace JalraRex
{
    internal class TzFinancialRatioReport : TzFRBaseReport
    {
        protected override TzFRTreeType FRTreeType
        {
            get
            {
                return TzFRTreeType.FinancialRatio;
            }
        }

        internal override TzReportType Type
        {
            get
            {
                return TzReportType.r_197_060;
            }
        }
    }
}
