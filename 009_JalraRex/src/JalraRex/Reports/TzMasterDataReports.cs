/*
 * Five master-data list reports (bank accounts, banks, countries, currencies and depreciations)
 * each report their own Type and load their rows into m_dataMember. Each GetDataMember limits its
 * table to the current client and gets a data view by enum from TzDBDataViewManager.GetInstance.
 * The view then configures the DB manager before the rows are read. The bank report loads through
 * the view's FillDBTable and returns the view calls' status codes, and the bank account report
 * also passes the fiscal year.
 */
using System;
using IxtaVik;

namespace JalraRex
{
    internal class TzBankAccountReport : TzMDReport
    {
        #region Implemeting bas class members

        /// <summary>
        /// Identifies this report as the bank account list.
        /// </summary>
        internal override TzReportType Type
        {
            get { return TzReportType.bankAccountList; }
        }

        /// <summary>
        /// Order as written: the client criterion and fiscal year parameter first, then the view
        /// configures db, then the select fills m_dataMember.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError cmd = TzCommandError.tzcNoError;
            // DB FillData;
            TzDBManager db = new TzDBManager(TZ_CI, TzTable.bankAccount);

            db.Criteria.Add(TzBankAccountFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);
            // Among these reports, only this one sets the fiscal year parameter.
            db.SetParam(TzFieldParam.fiscalYearID, TZ_CI.FiscalYearID);

            TzDBDataViewManager sqlDataView = null; 
            // GetInstance fills sqlDataView through ref, and an error code returns before the view
            // is used.
            cmd = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.reportBankAccountView, ref sqlDataView);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            // The status of this call is not checked, so the select's code decides the result.
            sqlDataView.FillDBManager(db);

            // call db
            cmd = db.dbSelect(out this.m_dataMember);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            return TzCommandError.tzcNoError;

        }

        #endregion
    }

    #region TzBankReport
    internal class TzBankReport : TzMDReport
    {
        #region Implemeting bas class members

        internal override TzReportType Type
        {
            get { return TzReportType.bankList; }
        }

        /// <summary>
        /// Unlike the other list reports, this one checks the FillDBManager status and lets the
        /// view's FillDBTable fill m_dataMember instead of db.dbSelect. The status from FillDBTable
        /// is returned unchanged.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError cmd = TzCommandError.tzcNoError;

            TzDBManager db = new TzDBManager(TZ_CI, TzTable.bank);

            db.Criteria.Add(TzBankFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);

            TzDBDataViewManager sqlDataView = null;
            cmd = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.reportBankView, ref sqlDataView);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            cmd = sqlDataView.FillDBManager(db);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            cmd = sqlDataView.FillDBTable(db, ref this.m_dataMember);

            return cmd;
        }

        #endregion
    }
    #endregion TzBankReport

    #region TzCountryReport
    internal class TzCountryReport : TzMDReport
    {
        #region Implemeting bas class members

        internal override TzReportType Type
        {
            get { return TzReportType.countryList; }
        }

        /// <summary>
        /// Follows the bank account sequence, with no fiscal year parameter.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError cmd = TzCommandError.tzcNoError;

            TzDBManager db = new TzDBManager(TZ_CI, TzTable.country);

            db.Criteria.Add(TzCountryFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);

            TzDBDataViewManager sqlDataView = null;
            cmd = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.reportCountryView, ref sqlDataView);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            sqlDataView.FillDBManager(db);

            // call db
            cmd = db.dbSelect(out this.m_dataMember);

            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            
            return TzCommandError.tzcNoError;
        }

        #endregion
    }
     #endregion TzCountryReport

    #region TzCurrencyReport
    internal class TzCurrencyReport : TzMDReport
    {
        #region Implemeting bas class members

        internal override TzReportType Type
        {
            get { return TzReportType.currencyList; }
        }

        /// <summary>
        /// Client criterion, then view configuration, then select. An error code from GetInstance
        /// or from the select is returned.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError cmd = TzCommandError.tzcNoError;

            TzDBManager db = new TzDBManager(TZ_CI, TzTable.currency);

            db.Criteria.Add(TzCurrencyFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);

            TzDBDataViewManager sqlDataView = null;
            cmd = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.reportCurrencyView, ref sqlDataView);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            sqlDataView.FillDBManager(db); 

            // call db
            cmd = db.dbSelect(out this.m_dataMember);

            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            return TzCommandError.tzcNoError;
        }

        #endregion
    }
    #endregion TzCurrencyReport

    #region TzDepreciationReport
    internal class TzDepreciationReport : TzMDReport
    {
        #region Implemeting bas class members

        internal override TzReportType Type
        {
            get { return TzReportType.deprecationList; }
        }

        /// <summary>
        /// Reads the dep table through reportDepreciationView, with the same flow as the country
        /// and currency reports.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError cmd = TzCommandError.tzcNoError;

            TzDBManager db = new TzDBManager(TZ_CI, TzTable.dep);

            db.Criteria.Add(TzDepreciationFilter.clientID, TzSQLOperator.tzsEqual, TZ_CI.ClientID, true);

            TzDBDataViewManager sqlDataView = null;
            cmd = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.reportDepreciationView, ref sqlDataView);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;

            sqlDataView.FillDBManager(db);

            // call db
            cmd = db.dbSelect(out this.m_dataMember);
            if (cmd != TzCommandError.tzcNoError)
                return cmd;
            
            return TzCommandError.tzcNoError;
        }

        #endregion
    }
    #endregion TzDepreciationReport
}
