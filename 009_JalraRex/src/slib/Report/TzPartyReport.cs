/*
 * Builds the data for party reports: a filter row with a party ID and a person role, and a data
 * member of parties with their contact persons, their debtor and creditor records, and the persons
 * and payment methods of those. GetDataMember reads the filter prepared by CreateFilter or
 * GetFilter and selects the client's parties through a data view manager. It then collects party
 * IDs per role from the result and runs follow-up selects for each group on one shared
 * TzDBManager. All key columns are then renamed to partyRel, linked by relations under the party
 * table and handed to the output dataset as extra tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex;
using IxtaVik;

namespace JalraRex
{
    // Create Datamember
    internal abstract class TzPartyBaseReport : TzReportBase
    {
        /// <summary>
        /// Data view used by GetDataMember when neither the cache nor the current view supplies a
        /// data view manager; subclasses may override it.
        /// </summary>
        internal virtual TzDataViewEnum DataViewType { get { return TzDataViewEnum.Party; } }
        /// <summary>
        /// Extends the base filter with the two columns GetDataMember reads and seeds them:
        /// partyFID -1 means no single-party restriction, and personRoleFID Kontakt adds no debtor
        /// or creditor criterion and keeps both the debtor and the creditor branch open.
        /// </summary>
        internal override IxtaVik.TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError rc;
            rc = base.CreateFilter(TZ_CI);
            // A failed base call is passed on unchanged, before the first filter row is touched.
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;
            m_reportFilter.Columns.Add("partyFID", typeof(int));
            m_reportFilter.Columns.Add("personRoleFID", typeof(int));
            // Relies on the base call having created at least one row in m_reportFilter.
            var row = m_reportFilter.Rows[0];
            row["partyFID"] = -1;
            row["personRoleFID"] = IxtaVik.TzPersonRole.Kontakt;
            return IxtaVik.TzCommandError.Ok;
        }
        /// <summary>
        /// For a filter supplied by the caller, this only makes sure both columns exist and sets no
        /// values, so missing cells stay DBNull, which GetDataMember maps to -1 and Kontakt.
        /// </summary>
        internal override IxtaVik.TzCommandError GetFilter(TzNetClient TZ_CI, System.Data.DataTable dtFilter)
        {
            IxtaVik.TzCommandError rc;
            rc = base.GetFilter(TZ_CI, dtFilter);
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;
            if (!m_reportFilter.Columns.Contains("partyFID"))
                m_reportFilter.Columns.Add("partyFID", typeof(int));
            if (!m_reportFilter.Columns.Contains("personRoleFID"))
                m_reportFilter.Columns.Add("personRoleFID", typeof(int));
            return rc;
        }

        /// <summary>
        /// Selects the parties, then fills the child tables from the IDs found, links them by
        /// relations and adds them as report tables; any failing select returns its code at once
        /// and leaves the later tables unselected.
        /// </summary>
        internal override IxtaVik.TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError rc = IxtaVik.TzCommandError.Failed;
            // DBNull falls back to -1, which skips the single-party criterion below; a filter with
            // partyFID 57 limits the party select to party 57.
            int iPartyID = Convert.IsDBNull(m_reportFilter.Rows[0]["partyFID"]) ? -1 : (int)(m_reportFilter.Rows[0]["partyFID"]);
            int personRoleFID = Convert.IsDBNull(m_reportFilter.Rows[0]["personRoleFID"]) ? (int)TzPersonRole.Kontakt : (int)(m_reportFilter.Rows[0]["personRoleFID"]);

            // This one manager is reused for every later select, and each group switches its Table
            // before adding criteria.
            IxtaVik.TzDBManager dbMngr = new IxtaVik.TzDBManager(TZ_CI, IxtaVik.TzTable.Party); // für decode adr and set add table
            // einschränken auf den Mandanten
            dbMngr.Criteria.Add(IxtaVik.TzPartyFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, TZ_CI.ClientID, true);
            TzDBDataViewManager dataViewMngr = null;
            rc = TzDBDataViewManager.GetInstance(TZ_CI, ref dataViewMngr); // from cache 
            // On a cache miss, the user's current view is used if it is one of the three party
            // views; otherwise a manager for DataViewType is fetched.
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
            // The chosen view configures the party select before the party and role criteria are
            // added.
            dataViewMngr.FillDBManager(dbMngr);

            if (iPartyID != -1)
                dbMngr.Criteria.Add(IxtaVik.TzPartyFilter.ObbenixID, IxtaVik.TzSQLOperator.Equal, iPartyID, true);
            // Kunde keeps only debtor parties and Lieferant only creditor parties; Kontakt and any
            // other role add no restriction here.
            switch ((IxtaVik.TzPersonRole)personRoleFID)
            {
                case IxtaVik.TzPersonRole.Kunde:
                    dbMngr.Criteria.Add(IxtaVik.TzPartyFrnFilter.IsDebtor, IxtaVik.TzSQLOperator.Equal, true, true);
                    break;
                case IxtaVik.TzPersonRole.Lieferant:
                    dbMngr.Criteria.Add(IxtaVik.TzPartyFrnFilter.IsCreditor, IxtaVik.TzSQLOperator.Equal, true, true);
                    break;
            }
            // The selected party rows become the parent table of the whole report.
            rc = dbMngr.dbSelect(out m_dataMember);
            if (rc != IxtaVik.TzCommandError.Ok)
                return rc;

            // Empty tables with the full schema are used for groups whose select is skipped, so
            // the renaming, relations and output below always have a table to work on.
            DataTable creditor = new TzDataRow(TzTable.Creditor).CreateFullTableSchema();
            DataTable debtor = new TzDataRow(TzTable.Debtor).CreateFullTableSchema();
            DataTable personPrivate = new TzDataRow(IxtaVik.TzTable.Person).CreateFullTableSchema();
            DataTable personDebtor = new TzDataRow(IxtaVik.TzTable.Person).CreateFullTableSchema();
            DataTable personCreditor = new TzDataRow(IxtaVik.TzTable.Person).CreateFullTableSchema();
            DataTable payMethodDebtor = new TzDataRow(IxtaVik.TzTable.PayMethod).CreateFullTableSchema();
            DataTable payMethodCreditor = new TzDataRow(IxtaVik.TzTable.PayMethod).CreateFullTableSchema();
            // These names are lost when dbSelect returns new tables through its out parameter,
            // which is why they are set again before the relations are built.
            personPrivate.TableName = "PartyPerson";
            personDebtor.TableName = "DebtorPerson";
            personCreditor.TableName = "CreditorPerson";
            payMethodDebtor.TableName = "DebtorPayMethod";
            payMethodCreditor.TableName = "CreditorPayMethod";

            List<int> allIDs = new List<int>();
            List<int> debtorIDs = new List<int>();
            List<int> creditorIDs = new List<int>();
            // The role decides which lists take a row's ID: with Kontakt a party can go into both
            // debtorIDs and creditorIDs, with Kunde only into debtorIDs, with Lieferant only into
            // creditorIDs, and every row goes into allIDs.
            foreach (DataRow row in m_dataMember.Rows)
            {
                if (personRoleFID == (int)IxtaVik.TzPersonRole.Kunde
                    || personRoleFID == (int)IxtaVik.TzPersonRole.Kontakt) //or contact
                {
                    if ((bool)row["isHaveDebtor"])
                    {
                        debtorIDs.Add((int)row["partyID"]);
                    }
                }
                if (personRoleFID == (int)IxtaVik.TzPersonRole.Lieferant
                    || personRoleFID == (int)IxtaVik.TzPersonRole.Kontakt) //or contact
                    if ((bool)row["isHaveCreditor"])
                    {
                        creditorIDs.Add((int)row["partyID"]);
                    }
                allIDs.Add((int)row["partyID"]);
            }
            if (debtorIDs.Count > 0)
            {
                // The IDs are grouped by GetInteravls, and GetCriteria turns those groups and the
                // full PartyFID column name into one criterion item.
                List<int[]> debtorIntervalls = GetInteravls(debtorIDs);
                // get debtor
                dbMngr.Table = IxtaVik.TzTable.Debtor;
                // Debtor, person and payment method are selected in this order; each select sets
                // Table, SelFlt and FrnFlt afresh before adding its criteria.
                dbMngr.SelFlt = dbMngr.SelFlt.All;
                dbMngr.FrnFlt = dbMngr.FrnFlt.All;
                dbMngr.Criteria.Add(new IxtaVik.TzCriteriaItem(GetCriteria(IxtaVik.TzAttributProvider.GetFullName(IxtaVik.TzDebtorFilter.PartyFID), debtorIntervalls)));
                rc = dbMngr.dbSelect(out debtor);
                if (rc != IxtaVik.TzCommandError.Ok)
                    return rc;
                //// get person
                dbMngr.Table = IxtaVik.TzTable.Person;
                dbMngr.SelFlt = dbMngr.SelFlt.All;
                dbMngr.FrnFlt = dbMngr.FrnFlt.All;
                dbMngr.Criteria.Add(new IxtaVik.TzCriteriaItem(GetCriteria(IxtaVik.TzAttributProvider.GetFullName(IxtaVik.TzPersonFilter.PartyFID), debtorIntervalls)));
                // Only persons with role Kunde are taken, and they become DebtorPerson.
                dbMngr.Criteria.Add(TzPersonFilter.PersonRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.Kunde, true);
                rc = dbMngr.dbSelect(out personDebtor);
                if (rc != IxtaVik.TzCommandError.Ok)
                    return rc;
                //// select paymethod
                dbMngr.Table = IxtaVik.TzTable.PayMethod;
                dbMngr.SelFlt = dbMngr.SelFlt.All;
                // die Kontonutzung des Debitors (DebtorAccUsage, DebtorRelAccUsage) gibt es in diesem Schema nicht; der Saldo
                // des Kontos der Zahlungsverbindung ist der des Geschäftsjahres
                dbMngr.FrnFlt = dbMngr.FrnFlt.All;
                dbMngr.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
                dbMngr.Criteria.Add(new IxtaVik.TzCriteriaItem(GetCriteria(IxtaVik.TzAttributProvider.GetFullName(IxtaVik.TzPayMethodFilter.PartyFID), debtorIntervalls)));
                // Payment methods are limited to the debtor role, so a party that is also a
                // creditor gets its creditor payment methods only in the branch below.
                dbMngr.Criteria.Add(TzPayMethodFilter.PersonRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.Kunde, true);
                rc = dbMngr.dbSelect(out payMethodDebtor);
                if (rc != IxtaVik.TzCommandError.Ok)
                    return rc;
            }
            // Mirrors the debtor branch with the Creditor table and the role Lieferant, filling
            // creditor, CreditorPerson and CreditorPayMethod.
            if (creditorIDs.Count > 0)
            {
                List<int[]> creditorIntervalls = GetInteravls(creditorIDs);
                // get creditor
                dbMngr.Table = IxtaVik.TzTable.Creditor;
                dbMngr.SelFlt = dbMngr.SelFlt.All;
                dbMngr.FrnFlt = dbMngr.FrnFlt.All;
                dbMngr.Criteria.Add(new IxtaVik.TzCriteriaItem(GetCriteria(IxtaVik.TzAttributProvider.GetFullName(IxtaVik.TzCreditorFilter.PartyFID), creditorIntervalls)));
                rc = dbMngr.dbSelect(out creditor);
                if (rc != IxtaVik.TzCommandError.Ok)
                    return rc;
                //// get person
                dbMngr.Table = IxtaVik.TzTable.Person;
                dbMngr.SelFlt = dbMngr.SelFlt.All;
                dbMngr.FrnFlt = dbMngr.FrnFlt.All;
                dbMngr.Criteria.Add(new IxtaVik.TzCriteriaItem(GetCriteria(IxtaVik.TzAttributProvider.GetFullName(IxtaVik.TzPersonFilter.PartyFID), creditorIntervalls)));
                dbMngr.Criteria.Add(TzPersonFilter.PersonRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.Lieferant, true);
                rc = dbMngr.dbSelect(out personCreditor);
                if (rc != IxtaVik.TzCommandError.Ok)
                    return rc;
                //// select paymethod
                dbMngr.Table = IxtaVik.TzTable.PayMethod;
                dbMngr.SelFlt = dbMngr.SelFlt.All;
                // die Kontonutzung des Debitors (DebtorAccUsage, DebtorRelAccUsage) gibt es in diesem Schema nicht; der Saldo
                // des Kontos der Zahlungsverbindung ist der des Geschäftsjahres
                dbMngr.FrnFlt = dbMngr.FrnFlt.All;
                dbMngr.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
                dbMngr.Criteria.Add(new IxtaVik.TzCriteriaItem(GetCriteria(IxtaVik.TzAttributProvider.GetFullName(IxtaVik.TzPayMethodFilter.PartyFID), creditorIntervalls)));
                dbMngr.Criteria.Add(TzPayMethodFilter.PersonRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.Lieferant, true);
                rc = dbMngr.dbSelect(out payMethodCreditor);
                if (rc != IxtaVik.TzCommandError.Ok)
                    return rc;
            }
            // Contact persons with role Kontakt of every selected party form PartyPerson; with no
            // party rows it stays the empty schema table.
            if (allIDs.Count > 0)
            {
                List<int[]> allIntervalls = GetInteravls(allIDs);
                // get person
                dbMngr.Table = IxtaVik.TzTable.Person;
                dbMngr.SelFlt = dbMngr.SelFlt.All;
                dbMngr.FrnFlt = dbMngr.FrnFlt.All;
                dbMngr.Criteria.Add(new IxtaVik.TzCriteriaItem(GetCriteria(IxtaVik.TzAttributProvider.GetFullName(IxtaVik.TzPersonFilter.PartyFID), allIntervalls)));
                dbMngr.Criteria.Add(TzPersonFilter.PersonRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.Kontakt, true);
                rc = dbMngr.dbSelect(out personPrivate);
                if (rc != IxtaVik.TzCommandError.Ok)
                    return rc;
            }
            // set key
            DataTable dtParentPartyPerson = m_dataMember;
            personPrivate.TableName = "PartyPerson";
            personDebtor.TableName = "DebtorPerson";
            personCreditor.TableName = "CreditorPerson";
            payMethodDebtor.TableName = "DebtorPayMethod";
            payMethodCreditor.TableName = "CreditorPayMethod";
            // Renaming every key to partyRel gives the parent and all children one common column
            // name, since m_dataMember's key is partyID and the other tables use partyFID.
            m_dataMember.Columns["partyID"].ColumnName = "partyRel";
            debtor.Columns["partyFID"].ColumnName = "partyRel";
            creditor.Columns["partyFID"].ColumnName = "partyRel";
            personPrivate.Columns["partyFID"].ColumnName = "partyRel";
            personCreditor.Columns["partyFID"].ColumnName = "partyRel";
            personDebtor.Columns["partyFID"].ColumnName = "partyRel";
            payMethodCreditor.Columns["partyFID"].ColumnName = "partyRel";
            payMethodDebtor.Columns["partyFID"].ColumnName = "partyRel";
            m_dataMember = dtParentPartyPerson;
            // set relation
            AddRelation(dtParentPartyPerson.Columns["partyRel"], personPrivate.Columns["partyRel"]);
            AddRelation(personPrivate.Columns["partyRel"], debtor.Columns["partyRel"]);
            AddRelation(debtor.Columns["partyRel"], personDebtor.Columns["partyRel"]);
            AddRelation(debtor.Columns["partyRel"], payMethodDebtor.Columns["partyRel"]);
            AddRelation(personPrivate.Columns["partyRel"], creditor.Columns["partyRel"]);
            AddRelation(creditor.Columns["partyRel"], personCreditor.Columns["partyRel"]);
            AddRelation(creditor.Columns["partyRel"], payMethodCreditor.Columns["partyRel"]);
            // add out table
            AddOutReportTable(TZ_CI, personPrivate);
            AddOutReportTable(TZ_CI, debtor);
            AddOutReportTable(TZ_CI, personDebtor);
            AddOutReportTable(TZ_CI, payMethodDebtor);
            AddOutReportTable(TZ_CI, creditor);
            AddOutReportTable(TZ_CI, personCreditor);
            AddOutReportTable(TZ_CI, payMethodCreditor);
            // A table named Party left in ds_out is removed before the method reports success.
            if (TZ_CI.ds_out.Tables.Contains("Party"))
                TZ_CI.ds_out.Tables.Remove("Party");
            return IxtaVik.TzCommandError.Ok;
        }
    }

}
