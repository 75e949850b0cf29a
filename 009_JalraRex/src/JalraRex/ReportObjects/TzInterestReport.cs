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

            // der Satz ist in diesem Schema ein Soll- und ein Habenzins ab einem Datum (ein Enddatum hat er nicht), mit dem Namen des Zinses
            dbManInterest.SelFlt = dbManInterest.SelFlt.Empty | TzInterestRateFilter.debitInterest | TzInterestRateFilter.creditInterest | TzInterestRateFilter.fromDate;
            dbManInterest.FrnFlt = dbManInterest.FrnFlt.Empty | TzInterestRateFrnFilter.name;
            dbManInterest.Criteria.Add(TzInterestRateFrnFilter.CompanyFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            err = dbManInterest.dbSelect(out m_dataMember);
            if (err != TzCommandError.AllOk)
                return err;

            m_dataMember.TableName = "Interest";

            return err;
        }
    }
}
