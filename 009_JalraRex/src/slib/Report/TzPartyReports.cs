/*
 * Concrete party reports: each one fixes its report type, and the two address reports also publish
 * the client's parties, ordered by postcode, as a filter table. TzPartyAddressListReport forces
 * the role to Kontakt, so the base data member keeps both the debtor and the creditor branch.
 * TzPartyAddressLabelsReport marks itself as a label report and replaces the data member with a
 * single party select that has no child tables.
 */
using System;
using System.Data;
using System.Linq;
using JalraRex;

namespace JalraRex
{
    /// <summary>
    /// Uses TzPartyBaseReport unchanged apart from the report type.
    /// </summary>
    internal class TzPartyReport : TzPartyBaseReport
    {
        internal override IxtaVik.TzReportType Type { get { return IxtaVik.TzReportType.Party; } }
    }

    /// <summary>
    /// create postion in address list report
    /// </summary>
    internal class TzPartyAddressListReport : TzPartyBaseReport
    {
        internal override IxtaVik.TzReportType Type { get { return IxtaVik.TzReportType.PartyAddressList; } }
        /// <summary>
        /// After the base filter, this overwrites the role in the first filter row, so a role
        /// passed by the caller has no effect on the address list.
        /// </summary>
        internal override IxtaVik.TzCommandError GetFilter(TzNetClient TZ_CI, System.Data.DataTable dtFilter)
        {
            IxtaVik.TzCommandError rc;
            rc = base.GetFilter(TZ_CI, dtFilter);
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;
            m_reportFilter.Rows[0]["personRoleFID"] = (int)IxtaVik.TzPersonRole.Kontakt; // Alle haben Protkolladresse             
            System.Data.DataTable dt = null;
            // A separate manager is used, so this select does not touch the report filter or the
            // data member.
            IxtaVik.TzDBManager dbMngr = new IxtaVik.TzDBManager(TZ_CI);
            dbMngr.Table = IxtaVik.TzTable.Party;
            // Only the ID, postcode, street, three name lines and the second address line are
            // selected, with no foreign data.
            dbMngr.SelFlt = dbMngr.SelFlt.Empty | IxtaVik.TzPartyFilter.ObbenixID | IxtaVik.TzPartyFilter.Postcode | IxtaVik.TzPartyFilter.Street | IxtaVik.TzPartyFilter.Name1 | IxtaVik.TzPartyFilter.Name2 | IxtaVik.TzPartyFilter.Name3 | IxtaVik.TzPartyFilter.Address2;
            // einen Nachnamen hat die Partei in diesem Schema nicht (der der Kontaktperson steht in Person), das Postfach steht in der zweiten Adresszeile
            dbMngr.FrnFlt = dbMngr.FrnFlt.Empty;
            dbMngr.Criteria.Add(IxtaVik.TzPartyFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbMngr.Order.Add(IxtaVik.TzPartyFilter.Postcode);
            rc = dbMngr.dbSelect(out dt);
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;
            // The party list goes out as a filter table, not as report data.
            AddOutReportFilterTable(TZ_CI, dt);
            return rc;
        }
    }
    internal class TzPartyAddressLabelsReport : TzPartyBaseReport
    {
        internal override IxtaVik.TzReportType Type { get { return IxtaVik.TzReportType.PartyAddressLabels; } }
        internal override bool IsLabel { get { return true;} 
        }
        /// <summary>
        /// Same client party list as the address list report, but the role from the caller is kept;
        /// GetDataMember below never reads it.
        /// </summary>
        internal override IxtaVik.TzCommandError GetFilter(TzNetClient TZ_CI, System.Data.DataTable dtFilter)
        {
            IxtaVik.TzCommandError rc;
            rc = base.GetFilter(TZ_CI, dtFilter);
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;
            System.Data.DataTable dt = null;
            IxtaVik.TzDBManager dbMngr = new IxtaVik.TzDBManager(TZ_CI);
            dbMngr.Table = IxtaVik.TzTable.Party;
            dbMngr.SelFlt = dbMngr.SelFlt.Empty | IxtaVik.TzPartyFilter.ObbenixID | IxtaVik.TzPartyFilter.Postcode | IxtaVik.TzPartyFilter.Street | IxtaVik.TzPartyFilter.Name1 | IxtaVik.TzPartyFilter.Name2 | IxtaVik.TzPartyFilter.Name3 | IxtaVik.TzPartyFilter.Address2;
            // einen Nachnamen hat die Partei in diesem Schema nicht (der der Kontaktperson steht in Person), das Postfach steht in der zweiten Adresszeile
            dbMngr.FrnFlt = dbMngr.FrnFlt.Empty;
            dbMngr.Criteria.Add(IxtaVik.TzPartyFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbMngr.Order.Add(IxtaVik.TzPartyFilter.Postcode);
            rc = dbMngr.dbSelect(out dt);
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;
            AddOutReportFilterTable(TZ_CI, dt);
            return rc;
        }

        /// <summary>
        /// Unlike the base version, this applies no role filter and builds no child tables or
        /// relations: only the filtered party rows with all their columns.
        /// </summary>
        internal override IxtaVik.TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError rc = IxtaVik.TzCommandError.Failed;
            int iPartyID = Convert.IsDBNull(m_reportFilter.Rows[0]["partyFID"]) ? -1 : (int)m_reportFilter.Rows[0]["partyFID"];
            IxtaVik.TzDBManager dbMngr = new IxtaVik.TzDBManager(TZ_CI, IxtaVik.TzTable.Party); // für decode adr and set add tableS
            TzDBDataViewManager dataViewMngr = null;
            rc = TzDBDataViewManager.GetInstance(TZ_CI, ref dataViewMngr); // from cache 
            if (rc != IxtaVik.TzCommandError.Ok)
            {
                if (TZ_CI.CurrentView != null && (TZ_CI.CurrentView.DataViewEnum == IxtaVik.TzDataViewEnum.Party
            || TZ_CI.CurrentView.DataViewEnum == IxtaVik.TzDataViewEnum.PartyAddressLabels
            || TZ_CI.CurrentView.DataViewEnum == IxtaVik.TzDataViewEnum.PartyAddressList)) // use current view 
                {
                    rc = TzDBDataViewManager.GetInstance(TZ_CI, TZ_CI.CurrentView.DataViewEnum, false, ref dataViewMngr);
                    if (rc != IxtaVik.TzCommandError.Ok)
                        return rc;
                }
                else
                {
                    rc = TzDBDataViewManager.GetInstance(TZ_CI, this.DataViewType, ref dataViewMngr);
                    if (rc != IxtaVik.TzCommandError.Ok)
                        return rc;
                }
            }
            // Here the result of FillDBManager is checked, and a failure ends the method before
            // any select.
            rc = dataViewMngr.FillDBManager(dbMngr);
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;
            // Widening the columns and foreign data after FillDBManager means the view's column
            // choice does not limit the label data.
            dbMngr.SelFlt = dbMngr.SelFlt.All; // hole jetzt alles 
            dbMngr.FrnFlt = dbMngr.FrnFlt.All;
            // The client criterion is added after the view has filled the manager, the reverse of
            // the order in the base report.
            dbMngr.Criteria.Add(IxtaVik.TzPartyFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, TZ_CI.ClientID, true); // wegen unknown
            if (iPartyID != -1)
                dbMngr.Criteria.Add(IxtaVik.TzPartyFilter.ObbenixID, IxtaVik.TzSQLOperator.Equal, iPartyID, true);
            rc = dbMngr.dbSelect(out m_dataMember);
            // The select's code is returned as is; the filter columns are not renamed and no
            // relations are set.
            return rc;
        }
    }
}
