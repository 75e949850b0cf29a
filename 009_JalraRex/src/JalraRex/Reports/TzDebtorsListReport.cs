/*
 * Builds the filter for the debtors list. It runs the shared party filter step and stops on its
 * error. Otherwise it fixes the role in the filter row to debtor and loads the client's parties
 * flagged as debtors, ordered by name, with number, free number, street, city and phone. That
 * party table is then published as a filter table.
 */
using System;
using System.Data;

using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal class TzDebtorsListReport : TzPartyBaseReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.DebtorLists;

        #endregion Internal Properties

        #region Internal Methods

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError result = base.GetFilter(TZ_CI, dtFilter);
            if (result != TzCommandError.None)
                return result;

            // Rows[0] is the single filter row, and the debtor role overwrites whatever role the
            // base step left there.
            m_reportFilter.Rows[0]["personRoleFID"] = (int)TzPersonRole.Debtor;

            DataTable dtParty = null;
            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            // die Parteien (nicht ihre Personen) mit Nummer, freier Nummer und Adresse, wie sie dieses Schema führt
            dbm.Table = TzTable.Party;

            dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.PartyID
                                          | TzPartyFilter.name
                                          | TzPartyFilter.FirstName
                                          | TzPartyFilter.code
                                          | TzPartyFilter.FreePartyNum
                                          | TzPartyFilter.street
                                          | TzPartyFilter.city
                                          | TzPartyFilter.phone;

            dbm.FrnFlt = dbm.FrnFlt.Empty;

            // Only parties flagged as debtors that belong to the current client are read.
            dbm.Criteria.Add(TzPartyFrnFilter.isDebtor, TzSQLOperator.EqualTo, true);
            dbm.Criteria.Add(TzPartyFilter.agencyFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

            dbm.Order.Add(TzPartyFilter.name);

            result = dbm.dbSelect(out dtParty);
            // If the select fails, that error is returned and no party table is published.
            if (result != TzCommandError.None)
                return result;

            TzReportBase.AddOutReportFilterTable(TZ_CI, dtParty);
            return result;
        }

        internal override TzDataViewEnum DataViewType => TzDataViewEnum.Debtor;

        #endregion Internal Methods
    }
}
