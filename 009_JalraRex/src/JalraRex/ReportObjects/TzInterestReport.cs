using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal class TzInterestReport : TzMDReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.Interest; }
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.Unknow;
            /*
			 * Get Interest from DB
			 */

            TzDBManager dbManInterest = new TzDBManager(TZ_CI, TzTable.InterestRate);

            dbManInterest.SelFlt = TzInterestRateFilter.Empty | TzInterestRateFilter.Rate | TzInterestRateFilter.DateFrom | TzInterestRateFilter.DateUntil;
            dbManInterest.FrnFlt = TzInterestRateFrnFilter.Empty | TzInterestRateFrnFilter.InterestRateFID;
            dbManInterest.Criteria.Add(TzInterestRateFrnFilter.CompanyFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            err = dbManInterest.dbSelect(out m_dataMember);
            if (err != TzCommandError.AllOk)
                return err;

            m_dataMember.TableName = "Interest";

            return err;
        }
    }
}
