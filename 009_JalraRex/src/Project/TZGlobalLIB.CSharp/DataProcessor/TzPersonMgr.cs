/*
 * Manages the Person table around an import. Before the import, it deletes the client's person
 * rows whose role is not CommonPerson, Debtor or Creditor, remembering their IDs and adding a
 * warning for each. During the import, it checks each row's party and role. After the import, on
 * non-local runs, it creates default person rows for parties, debtors and creditors that still
 * lack one, then removes person rows whose CreditorDefault, DebitorDefault and PersonDefault are
 * all false. OnCheckRow reads the IDs saved by PreImport again to skip those rows quietly, and
 * ErrorProcessing fills in the party code and name on failing rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class TzPersonManager : TzTableManager
    {
        internal override TzTable TableEnum
        {
            get { return TzTable.Person; }
        }
        /// <summary>
        /// Holds the IDs of person rows deleted in PreImport for an unsupported role; it stays null
        /// when none were found, which OnCheckRow checks for.
        /// </summary>
        List<int> wrongIDs;

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
        }


        internal override TzCommandError PreImport()
        {
            TzCommandError Result = TzCommandError.OK;

            dbm.Table = (Enum)TzTable.Person;
            dbm.SelFlt = dbm.SelFlt.All;
            // Together, the three NonEqual criteria on Role leave only rows whose role is none of
            // the three supported ones, limited to the current client.
            dbm.Criteria.Add(TzPersonFilter.Role, TzSQLOperator.NonEqual, (int)TzPersonRole.CommonPerson, true);
            dbm.Criteria.Add(TzPersonFilter.Role, TzSQLOperator.NonEqual, (int)TzPersonRole.Debtor, true);
            dbm.Criteria.Add(TzPersonFilter.Role, TzSQLOperator.NonEqual, (int)TzPersonRole.Creditor, true);
            dbm.Criteria.Add(TzPersonFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);

            TzDataTable dtWrong = null;
            Result = dbm.dbSelect(out dtWrong);
            if (TzCommandError.OK != Result)
                return Result;

            int wrongCount = dtWrong.Rows.Count;
            if (wrongCount > 0)
            {
                // Each unsupported row is recorded and warned about before the whole set is
                // deleted in one InList delete.
                wrongIDs = new List<int>(wrongCount);
                foreach (TzDataRow dataRow in dtWrong.Rows)
                {
                    wrongIDs.Add(dataRow.ID);
                    AddError(new TzWarningItem(TzCommandError.PersonNotSupportedRole, dataRow));
                }

                dbm.Table = (Enum)TzTable.Person;
                dbm.Criteria.Add(TzPersonFilter.ID, TzSQLOperator.InList, wrongIDs, true);
                Result = dbm.dbDelete();
                if (TzCommandError.OK != Result)
                    return Result;
            }

            // The base PreImport runs only after the delete succeeds; any database error returns
            // early.
            return base.PreImport();
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError Result = TzCommandError.OK;
            // The defaulting below runs only when the import is not local; a local import goes
            // straight to the base PostImport.
            if (!parent.IsLocal)
            {
                //дефолтим в CommonPerson незаполненные записи из CommonParty
                dbm.Table = (Enum)TzTable.Party;
                // Only the party ID is selected, so column 0 of each result row is that ID, which
                // is cast to int below.
                dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.ID;
                dbm.Criteria.Add(TzPartyFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);
                dbm.Criteria.Add(TzPartyFrnFilter.PersonDefault, TzSQLOperator.Equal, false, true);

                DataTable dt_party;
                Result = dbm.dbSelect(out dt_party);
                if (TzCommandError.OK != Result)
                    return Result;

                foreach (var row in dt_party.Rows)
                {
                    int dataID = (int)((DataRow)row)[0];
                    TzDataRow detalRow = new TzDataRow(TzTable.Person);
                    detalRow[TzPersonFilter.PartyFID].Value = dataID;
                    detalRow[TzPersonFilter.Role].Value = (int)TzPersonRole.CommonPerson;
                    // Each default row goes through OnImportRow like an imported row; the first
                    // failure stops PostImport, and the warning is added only after success.
                    Result = OnImportRow(detalRow);
                    if (TzCommandError.OK != Result)
                        return Result;

                    AddError(new TzWarningItem(TzCommandError.PersonCommonPersonPartyDefault, detalRow));
                }


                //дефолтим в Debtor незаполненные записи из CommonParty
                dbm.Table = (Enum)TzTable.Debtor;
                // Follows the same pattern as the party step, but reads the PartyFID column of the
                // client's debtors that have no default person and sets the role to Debtor.
                dbm.SelFlt = dbm.SelFlt.Empty | TzDebtorFilter.PartyFID;
                dbm.Criteria.Add(TzDebtorFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);
                dbm.Criteria.Add(TzDebtorFrnFilter.PersonDefault, TzSQLOperator.Equal, false, true);

                DataTable dt_debt;
                Result = dbm.dbSelect(out dt_debt);
                if (TzCommandError.OK != Result)
                    return Result;

                foreach (var row in dt_debt.Rows)
                {
                    int dataID = (int)((DataRow)row)[0];
                    TzDataRow detalRow = new TzDataRow(TzTable.Person);
                    detalRow[TzPersonFilter.PartyFID].Value = dataID;
                    detalRow[TzPersonFilter.Role].Value = (int)TzPersonRole.Debtor;
                    Result = OnImportRow(detalRow);
                    if (TzCommandError.OK != Result)
                        return Result;

                    AddError(new TzWarningItem(TzCommandError.PersonDebtorPartyDefault, detalRow));
                }

                //дефолтим в Creditor незаполненные записи из CommonParty
                dbm.Table = (Enum)TzTable.Creditor;
                // Repeats the pattern for creditors, creating rows with role Creditor.
                dbm.SelFlt = dbm.SelFlt.Empty | TzCreditorFilter.PartyFID;
                dbm.Criteria.Add(TzCreditorFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);
                dbm.Criteria.Add(TzCreditorFrnFilter.PersonDefault, TzSQLOperator.Equal, false, true);

                DataTable dt_cred;
                Result = dbm.dbSelect(out dt_cred);
                if (TzCommandError.OK != Result)
                    return Result;

                foreach (var row in dt_cred.Rows)
                {
                    int dataID = (int)((DataRow)row)[0];
                    TzDataRow detalRow = new TzDataRow(TzTable.Person);
                    detalRow[TzPersonFilter.PartyFID].Value = dataID;
                    detalRow[TzPersonFilter.Role].Value = (int)TzPersonRole.Creditor;
                    Result = OnImportRow(detalRow);
                    if (TzCommandError.OK != Result)
                        return Result;

                    AddError(new TzWarningItem(TzCommandError.PersonCreditorPartyDefault, detalRow));
                }

                //удаляем временные записи из CommonParty
                dbm.Table = (Enum)TzTable.Person;
                // Runs after the three default passes and deletes person rows where all three
                // default flags are false.
                dbm.Criteria.Add(TzPersonFrnFilter.CreditorDefault, TzSQLOperator.Equal, false, true);
                dbm.Criteria.Add(TzPersonFrnFilter.DebitorDefault, TzSQLOperator.Equal, false, true);
                dbm.Criteria.Add(TzPersonFrnFilter.PersonDefault, TzSQLOperator.Equal, false, true);
                Result = dbm.dbDelete();
                if (TzCommandError.OK != Result)
                    return Result;
            }
            return base.PostImport();
        }

        #region Process data

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // Resolves PartyFID first; the resolved key maxPkey is then used for the Debtor and
            // Creditor existence checks.
            int partyFID = row[TzPersonFilter.PartyFID].IntValue;
            int maxPkey = -1;
            if (parent.FindID(TzTable.Party, partyFID, ref maxPkey))
                row[TzPersonFilter.PartyFID].Value = maxPkey;
            else
                return TzCommandError.PartyNotFindMasterTable;

            //если роль Debtor или Creditor, то проверяем соответствующую таблицу на наличие данных с PartyFID= row[TzPersonFilter.PartyFID].IntValue
            switch ((TzPersonRole)row[TzPersonFilter.Role].IntValue)
            {
                case TzPersonRole.Debtor:
                    // A Debtor role needs a Debtor row with the same party; when one is found,
                    // control jumps to the CommonPerson case and the base check.
                    if (parent.ExistRow(TzTable.Debtor, TzDebtorFilter.PartyFID, maxPkey))
                        goto case TzPersonRole.CommonPerson;
                    // An Update import that leaves the Debtor table out of ImportFilter skips the
                    // row with GoodSkip instead of failing it; Creditor below works the same way.
                    if ((parent.ImportKind == TzImportKind.Update) && (!parent.ImportFilter.Contains(TzTable.Debtor)))
                        return TzCommandError.GoodSkip;
                    return TzCommandError.DebtorNotFindMasterTable;
                case TzPersonRole.Creditor:
                    if (parent.ExistRow(TzTable.Creditor, TzCreditorFilter.PartyFID, maxPkey))
                        goto case TzPersonRole.CommonPerson;
                    if ((parent.ImportKind == TzImportKind.Update) && (!parent.ImportFilter.Contains(TzTable.Creditor)))
                        return TzCommandError.GoodSkip;
                    return TzCommandError.CreditorNotFindMasterTable;
                case TzPersonRole.CommonPerson:
                    return base.OnCheckRow(row);
                default:
                    // Any other role fails unless client verification is on and the row's ID is
                    // one that PreImport deleted, in which case the row is skipped. Example: with
                    // wrongIDs {7, 9}, row ID 9 gives GoodSkip and row ID 8 gives
                    // PartyNotFindMasterTable.
                    if (parent.isClientVerify && wrongIDs != null && wrongIDs.Count > 0 && wrongIDs.Contains(row.ID))
                        return TzCommandError.GoodSkip;

                    return TzCommandError.PartyNotFindMasterTable;
            }
        }


        /// <summary>
        /// Runs for every non-OK error. It looks up the party by the row's PartyFID and client, and
        /// fills CodeParty and NameParty only when exactly one row comes back and only where they
        /// still hold default values. A failed or ambiguous lookup leaves the row unchanged, and
        /// the original error still goes to the base.
        /// </summary>
        internal override TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error)
        {
            if (TzCommandError.OK != error)
            {
                TzDataTable partySourceTable = null;
                dbm.Table = (Enum)TzTable.Party;
                dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.Code | TzPartyFilter.Name | TzPartyFilter.ISO2 | TzPartyFilter.ISO3;
                dbm.Criteria.Add(TzPartyFilter.ID, TzSQLOperator.Equal, row[TzPersonFilter.PartyFID].IntValue, true);
                dbm.Criteria.Add(TzPartyFilter.ClientFID, TzSQLOperator.Equal, parent.clientID, true);

                if ((TzCommandError.OK == dbm.dbSelect(out partySourceTable)) && (partySourceTable.Rows.Count == 1))
                {
                    if (row[TzPersonFrnFilter.CodeParty].IsDefValue)
                        row[TzPersonFrnFilter.CodeParty].Value = partySourceTable.Rows[0][TzPartyFilter.Code].Value;
                    
                    if (row[TzPersonFrnFilter.NameParty].IsDefValue)
                        row[TzPersonFrnFilter.NameParty].Value = partySourceTable.Rows[0][TzPartyFilter.Name].Value;
                }
            }
            return base.ErrorProcessing(row, error);
        }

        #endregion
    }
}
