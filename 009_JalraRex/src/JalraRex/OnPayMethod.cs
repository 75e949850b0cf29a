/*
 * Reads, saves and deletes a party's payment methods for one client, as debtor or creditor, and
 * places the results in the client's output tables. The bll entry points read one row of request
 * parameters from TZ_CI.ds_in and pass the values on. Saving goes through SavePayMethods, which
 * always ends by calling GetPayMethods, so a save returns the same pay-method table as a plain
 * read. GetPayMethods can also add lookup tables (banks, bank accounts, book accounts, pay types,
 * client details) when withAddons is set.
 */
using System;
using System.Data;
using System.Collections.Generic;

using IxtaVik;
using ZenveRa;

namespace JalraRex
//-------------
{
		internal class OnPayMethod : SQLTransaction
//---------------
		{
			/// <summary>
			/// Reads partyFID, personRoleFID and withAddons from row 0 of the "PayMethod" input
			/// table and hands them to GetPayMethods; input validation errors are returned
			/// unchanged.
			/// </summary>
			internal static TzCommandError bllGetPayMethods(TzNetClient TZ_CI)
            //------------------------------------------
            {
                DataSet ds_Param = TZ_CI.ds_in;

                TzCommandError cErr = CheckInputValues(ds_Param, "PayMethod", 1,
                                                        new TzParameter("partyFID", typeof(int)),
                                                        new TzParameter("personRoleFID", typeof(int)),
                                                        new TzParameter("withAddons", typeof(bool)));
                if (cErr != TzCommandError.OK) { return cErr; }

                DataTable dtPayMethodFID = ds_Param.Tables["PayMethod"];
                int partyFID = (int)dtPayMethodFID.Rows[0]["partyFID"];
                // The stored int is cast straight to TzPersonRole; a value outside Debtor/Creditor
                // still reaches GetPayMethods, where it only filters the pay-method rows and skips
                // the role lookup.
                TzPersonRole personRole = (TzPersonRole)(int)dtPayMethodFID.Rows[0]["personRoleFID"];
                bool withAddons = (bool)dtPayMethodFID.Rows[0]["withAddons"];

                return GetPayMethods(TZ_CI, partyFID, personRole, withAddons);
            }

            /// <summary>
            /// Sets a party's current pay method and saves its pay-method rows, taken from the
            /// PayMethod table of the same input DataSet.
            /// </summary>
            internal static TzCommandError bllSavePayMethods(TzNetClient TZ_CI)
            //------------------------------------------
            {
                DataSet ds_Param = TZ_CI.ds_in;
                DataSet ds_Out = TZ_CI.ds_out;

                TzCommandError cErr = TzCommandError.ERROR;
                TzDBManager DB = new TzDBManager(TZ_CI);

                if ((cErr = CheckInputValues(ds_Param, "Party", 1,
                                             new TzParameter("partyID", typeof(int)),
                                             new TzParameter("personRoleFID", typeof(int)),
                                             new TzParameter("payMethodFID", typeof(int)))) != TzCommandError.OK) { return cErr; }

                DataTable dt_Party = ds_Param.Tables["Party"];
                // Wraps the incoming pay-method rows for SavePayMethods, which may drop, renumber
                // and restamp them.
                TzDataTable dt_PayMethod = new TzDataTable(TzTable.PayMethod, ds_Param);

                int reqPartyFID = (int)dt_Party.Rows[0]["partyID"];
                int reqPersonRoleFID = (int)dt_Party.Rows[0]["personRoleFID"];
                int payMethodFID = (int)dt_Party.Rows[0]["payMethodFID"];

                TzPersonRole role = (TzPersonRole)reqPersonRoleFID;

                TzTable table = TzTable.NoTable;
                System.Enum partyFilt;
                System.Enum currMethFilt;
                System.Enum frnFilt;

                // Picks the role table and its column filters; any role other than Debtor or
                // Creditor is rejected before a query runs.
                switch (role)
                {
                    case TzPersonRole.Debtor:
                        table = TzTable.Debtor;
                        partyFilt = TzDebtorFilter.ID;
                        currMethFilt = TzDebtorFilter.PayMethodFID;
                        frnFilt = TzDebtorFrnFilter.ClientFID;
                        break;

                    case TzPersonRole.Creditor:
                        table = TzTable.Creditor;
                        partyFilt = TzCreditorFilter.ID;
                        currMethFilt = TzCreditorFilter.PayMethodFID;
                        frnFilt = TzCreditorFrnFilter.ClientFID;
                        break;

                    default:
                        return TzCommandError.ValueIncorrect;
                }

                DB.Table = table;
                DB.SelFlt = DB.SelFlt.All;
                // The client filter comes first, so a party ID that belongs to another client
                // finds no row and ends in ValueIncorrect below.
                DB.Criteria.Add(frnFilt, TzSQLOperator.EQ, TZ_CI.ClientID, true);
                DB.Criteria.Add(partyFilt, TzSQLOperator.EQ, reqPartyFID, true);

                TzDataTable dt_Person = null;
                if ((cErr = DB.dbSelect(out dt_Person)) != TzCommandError.OK) { return cErr; }
                if (dt_Person.Rows.Count == 0) { return TzCommandError.ValueIncorrect; }
                TzDataRow dr_Person = dt_Person.Rows[0];
                // Writing the requested payMethodFID before SavePayMethods keeps it, because
                // SavePayMethods only fills this field itself when it is still -1.
                dr_Person[currMethFilt].Value = payMethodFID;

                // No separate person row is passed, so only the role row and the pay methods are
                // imported.
                cErr = SavePayMethods(TZ_CI, role, dr_Person, null, dt_PayMethod);


                return cErr;
            }

// Mischung aus personen relevanten daten und paymethods...
            internal static TzCommandError GetPayMethods(TzNetClient TZ_CI, int partyFID, TzPersonRole personRole, bool withAddons)
            //------------------------------------------
            {
                // Selects every pay-method column of one party, limited to the client and role and
                // ordered by Sequence, with the client's fiscal year set as a query parameter.
                TzCommandError cErr = TzCommandError.OK;
                TzDBManager DB = new TzDBManager(TZ_CI);
                DataTable dtPayMethods = null;
                DB.Table = TzTable.PayMethod;
                DB.SelFlt = DB.SelFlt.All;
                DB.FrnFlt = DB.FrnFlt.All;

                DB.Criteria.Add(TzPayMethodFilter.PartyFID, TzSQLOperator.EQ, partyFID, true);
                DB.Criteria.Add(TzPayMethodFrnFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
                DB.Criteria.Add(TzPayMethodFilter.PersonRoleFID, TzSQLOperator.EQ, (int)personRole, true);

                DB.Order.Add(TzPayMethodFrnFilter.Sequence);

                DB.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
                cErr = DB.dbSelect(out dtPayMethods);


                if (cErr != TzCommandError.OK) { return cErr; }

                // Rewrites OnlyProtected for each row so that it is true only where the current
                // user may not change the row; users with BackofficeAdvanced/Create see false
                // everywhere.
                foreach (DataRow r in dtPayMethods.Rows)
                {
                    TzDataRow pmr = new TzDataRow(r);
                    if (pmr[TzPayMethodFrnFilter.OnlyProtected].BooleanValue &&
                        !TZ_CI.Access(TzAccessArea.BackofficeAdvanced, TzAccessMethod.Create))
                    {
                        // User without enough access-rights can't change things belonging to OnlyProtected-Uses, so we 
                        // set some a relevant field to 0 and remove the rest of the record.
                        // If Payslip (payslipExamplePicture) is saved like that, our database would be in an inconsistent state. 
                        pmr[TzPayMethodFrnFilter.OnlyProtected].Value = true;
                        // PayslipExamplePicture is set to 0 only for protected rows shown to users
                        // without that right.
                        pmr[TzPayMethodFrnFilter.PayslipExamplePicture].Value = 0;
                    }
                    else
                    {
                        pmr[TzPayMethodFrnFilter.OnlyProtected].Value = false;
                    }
                    // The changes live in the TzDataRow wrapper until they are exported back into
                    // the table row that is sent out.
                    pmr.ExportToDataRow(r);
                }
                
                // The pay-method table is added before any addon table, so it is always the first
                // table this method writes.
                TZ_CI.AddOutTable(dtPayMethods, null, true);

                if (withAddons)
                {
                    DB.Table = TzTable.Bank;
                    DB.SelFlt = DB.SelFlt.All;
                    DB.FrnFlt = DB.FrnFlt.Empty | TzBankFrnFilter.ClientFID;
                    DB.Criteria.Add(TzBankFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
                    DB.Order.Add(TzBankFilter.BankNo);

                    DataTable dtBanks = null;

                    cErr = DB.dbSelect(out dtBanks);
                    if (cErr != TzCommandError.OK) { return cErr; }
                    TZ_CI.AddOutTable(dtBanks, null, true);

                    DataTable dtBankAccount = null;
                    // Gathers the distinct bank account IDs used by the pay methods; -1 means no
                    // account. Example: values 7, -1, 7, 9 give the list [7, 9].
                    List<int> alreadySelectedBankFIDs = new List<int>();
                    foreach (DataRow r in dtPayMethods.Rows)
                    {
                        if (((int)r["bankAccountFID"]) != -1 && !alreadySelectedBankFIDs.Contains((int)r["bankAccountFID"]))
                        {
                            alreadySelectedBankFIDs.Add((int)r["bankAccountFID"]);
                        }
                    }

                    cErr = TZ_CI.bllGetBankAccountTable(true, alreadySelectedBankFIDs, ref dtBankAccount);
                    if (cErr != TzCommandError.OK) { return cErr; }
                    TZ_CI.AddOutTable(dtBankAccount, null, true);

                    DataTable dtBookAccounts = null;
                    // The -1 argument is passed through to OnAT.GetAccountTable unchanged.
                    if ((cErr = OnAT.GetAccountTable(TZ_CI, ref dtBookAccounts, -1)) != TzCommandError.OK) { return cErr; }

                    DataTable dtPayTypes;
                    DB.Table = TzTable.PayType;
                    DB.SelFlt = DB.SelFlt.All;
                    DB.FrnFlt = DB.FrnFlt.Empty | TzPayTypeFrnFilter.ClientFID;
                    // Pay types matching the requested role or the role value 1 are both returned.
                    DB.Criteria.Add(TzPayTypeFilter.PersonRoleFID, TzSQLOperator.EQ, (int)personRole, true);
                    DB.Criteria.GroupOperator(TzSQLGroupOperator.Or);
                    DB.Criteria.Add(TzPayTypeFilter.PersonRoleFID, TzSQLOperator.EQ, 1, true);
                    if ((cErr = DB.dbSelect(out dtPayTypes)) != TzCommandError.OK) { return cErr; }

                    int defPayMethodFID = -1;

                    DataTable dtDetails;
                    DB.Table = TzTable.TZCI;
                    // Only the listed free fields of the client's own record are read.
                    DB.SelFlt = DB.SelFlt.Empty |
                                TzIsDefaultFilter.FreeField01 | TzIsDefaultFilter.FreeField02 |
                                TzIsDefaultFilter.FreeField03 | TzIsDefaultFilter.FreeField04 | TzIsDefaultFilter.FreeField05 |
                                TzIsDefaultFilter.FreeField09 | TzIsDefaultFilter.FreeField10;
                    DB.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
                    if ((cErr = DB.dbSelect(out dtDetails)) != TzCommandError.OK) { return cErr; }

                    DataTable dtPersonRole = null;
                    // The role row is read only to find the party's current pay method; for other
                    // roles dtPersonRole stays null and no default is added.
                    if (personRole == TzPersonRole.Debtor)
                    {
                        DB.Reset();
                        DB.Table = TzTable.Debtor;
                        DB.SelFlt = DB.SelFlt.Empty | TzDebtorFilter.PayMethodFID;
                        DB.Criteria.Add(TzDebtorFilter.ID, TzSQLOperator.EQ, partyFID, true);
                        if ((cErr = DB.dbSelect(out dtPersonRole)) != TzCommandError.OK) { return cErr; }
                    }
                    else if (personRole == TzPersonRole.Creditor)
                    {
                        DB.Reset();
                        DB.Table = TzTable.Creditor;
                        DB.SelFlt = DB.SelFlt.Empty | TzCreditorFilter.PayMethodFID;
                        DB.Criteria.Add(TzCreditorFilter.ID, TzSQLOperator.EQ, partyFID, true);
                        if ((cErr = DB.dbSelect(out dtPersonRole)) != TzCommandError.OK) { return cErr; }
                    }

                    // The defPayMethodFID column is added only when exactly one role row is found,
                    // and it is written into dtDetails row 0, so dtDetails must have a row for
                    // this client.
                    if (dtPersonRole != null && dtPersonRole.Rows.Count == 1)
                    {
                        defPayMethodFID = (int)dtPersonRole.Rows[0]["payMethodFID"];
                        dtDetails.Columns.Add("defPayMethodFID", typeof(int));
                        dtDetails.Rows[0]["defPayMethodFID"] = defPayMethodFID;
                    }

                    // Book accounts, pay types and details come after banks and bank accounts in
                    // the output order.
                    TZ_CI.AddOutTable(dtBookAccounts, null, true);
                    TZ_CI.AddOutTable(dtPayTypes, null, true);
                    TZ_CI.AddOutTable(dtDetails, null, true);
                }

                return TzCommandError.OK;
            }

            /// <summary>
            /// Returns the client's creditor pay methods with only the columns needed for payslips,
            /// and before adding them runs OnPartyCommon.GetPartiesForInvoice for creditors; an
            /// error from either step stops the method before the pay methods are added.
            /// </summary>
            internal static TzCommandError GetAllPayMethodsForPayslip(TzNetClient TZ_CI)
            //------------------------------------------
            {
                TzCommandError cErr = TzCommandError.OK;
                TzDBManager DB = new TzDBManager(TZ_CI);
                DataTable dtPayMethods = null;

                DB.Table = TzTable.PayMethod;
                DB.SelFlt = DB.SelFlt.Empty |
                            TzPayMethodFilter.ID |
                            TzPayMethodFilter.PartyFID |
                            TzPayMethodFilter.PayslipOrgLogo |
                            TzPayMethodFilter.PayslipExamplePicture |
                            TzPayMethodFilter.PersonRoleFID;
                DB.FrnFlt = TzFilter.EmptyFilter |
                            TzPayMethodFrnFilter.Name |
                            TzPayMethodFrnFilter.SuppliersPaymentAdress |
                            TzPayMethodFrnFilter.EmployeesPaymentAdress |
                            TzPayMethodFrnFilter.PayslipText;
                // Only creditor pay methods are selected, whatever party they belong to.
                DB.Criteria.Add(TzPayMethodFilter.PersonRoleFID, TzSQLOperator.EQ, (int)TzPersonRole.Creditor, true);
                DB.Criteria.Add(TzPayMethodFrnFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
                DB.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

                if ((cErr = DB.dbSelect(out dtPayMethods)) != TzCommandError.OK) { return cErr; }

                if ((cErr = OnPartyCommon.GetPartiesForInvoice(TZ_CI, TzPersonRole.Creditor)) != TzCommandError.OK) { return cErr; }

                TZ_CI.AddOutTable(dtPayMethods, null, true);

                return TzCommandError.OK;
            }

			/// <summary>
			/// Saves info about paymethods and person. If returnFilterStatic.Person is set, returned dt_Out is without any filled columns except
			/// the columns in the newly created person data. But ds_Out additionally contains the PayMethod-Data.
			/// </summary>
			internal static TzCommandError SavePayMethods(TzNetClient TZ_CI, TzPersonRole personRole, TzDataRow dr_Curr, TzDataRow dr_Person, TzDataTable dt_PayMethod)
            //------------------------------------------
            {
                // A save with no pay-method rows is refused with an error that depends on the
                // role.
                if (dt_PayMethod == null || dt_PayMethod.Rows.Count == 0)
                {
                    switch (personRole)
                    {
                        case TzPersonRole.Debtor: return TzCommandError.DebtorPayMethodMissing;
                        case TzPersonRole.Creditor: return TzCommandError.CreditorPayMethodMissing;
                        default: return TzCommandError.ERROR;
                    }
                }

                TzCommandError cErr = TzCommandError.OK;
                TzDBManager DB = new TzDBManager(TZ_CI);


                TzTable table = TzTable.NoTable;
                System.Enum partyFilt;
                System.Enum currMethFilt;
                System.Enum lastChangedFilt;
                System.Enum lastChangedByFilt;

                // Chooses the role table plus the ID, current pay method and last-change columns
                // of dr_Curr; unknown roles return ValueIncorrect.
                switch (personRole)
                {
                    case TzPersonRole.Debtor:
                        table = TzTable.Debtor;
                        partyFilt = TzDebtorFilter.ID;
                        currMethFilt = TzDebtorFilter.PayMethodFID;

                        lastChangedFilt = TzDebtorFilter.DateChanged;
                        lastChangedByFilt = TzDebtorFilter.UserIDChanged;
                        break;

                    case TzPersonRole.Creditor:
                        table = TzTable.Creditor;
                        partyFilt = TzCreditorFilter.ID;
                        currMethFilt = TzCreditorFilter.PayMethodFID;


                        lastChangedFilt = TzCreditorFilter.DateChanged;
                        lastChangedByFilt = TzCreditorFilter.UserIDChanged;
                        break;

                    default:
                        return TzCommandError.ValueIncorrect;
                }

                // The party ID is read from dr_Curr's own ID column and is later stamped onto
                // every pay-method row.
                int partyFID = dr_Curr[partyFilt].IntValue;
                DB.Table = TzTable.PayMethod;
                DB.SelFlt = DB.SelFlt.All;
                DB.Criteria.Add(TzPayMethodFrnFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
                DB.Criteria.Add(TzPayMethodFilter.PartyFID, TzSQLOperator.EQ, partyFID, true);
                DB.Criteria.Add(TzPayMethodFilter.PersonRoleFID, TzSQLOperator.EQ, (int)personRole, true);

                // All pay methods stored for this client, party and role; the loop below removes
                // the ones still sent, and what is left gets deleted.
                DataTable dtExistingPayMethods = null;
                cErr = DB.dbSelect(out dtExistingPayMethods);
                if (cErr != TzCommandError.OK) { return cErr; }

                // Special treatment for paymethods which are already in DB
                for (int i = 0; i < dt_PayMethod.Rows.Count; i++)
                {
                    TzDataRow newPayMethod = dt_PayMethod.Rows[i];
                    int id = newPayMethod.ID;

                    // Rows with ID 0 or below are new and skip the comparison; a positive ID with
                    // no stored match is left in the input and saved as sent.
                    if (id > 0)
                    {
                        DataRow[] selRows = dtExistingPayMethods.Select("payMethodID = '" + id.ToString() + "'");
                        if (selRows.Length == 0) { continue; }

                        DataRow oldPayMethod = selRows[0];

                        bool isFilled = false;
                        // The row counts as changed as soon as one stored column differs from the
                        // incoming value of the same name; an identical row is dropped from the
                        // input so it is not written again.
                        foreach (DataColumn c in dtExistingPayMethods.Columns)
                        {
                            if (!object.Equals(oldPayMethod[c], newPayMethod[c.ColumnName].Value))
                            {
                                isFilled = true;
                                break;
                            }
                        }

                        if (!isFilled)
                        {
                            dt_PayMethod.Rows.RemoveAt(i);
                            i--;
                        }

                        // Existing dataRows may not be removed
                        dtExistingPayMethods.Rows.Remove(oldPayMethod);
                    }
                }

                // Remove paymethods from DB
                if (dtExistingPayMethods.Rows.Count > 0)
                {
                    // Deleting the pay methods that were not sent needs Delete rights on
                    // TransactionsPayments; without them nothing is saved at all.
                    if (!TZ_CI.Access(TzAccessArea.TransactionsPayments, TzAccessMethod.Delete))
                    {
                        return TzCommandError.ClientNotAuthorized;
                    }
                    TzRemover rEs = new TzRemover(dtExistingPayMethods);
                    if ((cErr = rEs.Remove((IDBInfo)TZ_CI, TZ_CI.ds_out)) != TzCommandError.OK) { return cErr; }
                }

                foreach (TzDataRow r in dt_PayMethod.Rows)
                {
                    // Rows marked with ID -1 get a fresh ID from their table, and every row is
                    // tied to this party and role.
                    if (r.ID == -1) { r.ID = r.TableInfo.NewID(); }
                    r[TzPayMethodFilter.PartyFID].Value = partyFID;
                    r[TzPayMethodFilter.PersonRoleFID].Value = (int)personRole;
                }

                // A party without a current pay method gets the first remaining row. If every row
                // was dropped as unchanged the count is 0 and the field stays -1.
                if (dr_Curr[currMethFilt].IntValue == -1 && dt_PayMethod.Rows.Count > 0)
                {
                    dr_Curr[currMethFilt].Value = dt_PayMethod.Rows[0].ID;
                }
                // The role row is stamped with the current local time and the user ID before
                // export.
                dr_Curr[lastChangedFilt].Value = System.DateTime.Now;
                dr_Curr[lastChangedByFilt].Value = TZ_CI.UserID;

                // The role row, the optional person row and the pay methods go into one DataSet so
                // one PayData import writes the role table, Party and PayMethod together.
                using (DataSet ds = new DataSet())
                {
                    ds.Tables.Add(dr_Curr.ExportToDataTable());
                    if (dr_Person != null)
                    {
                        ds.Tables.Add(dr_Person.ExportToDataTable());
                    }
                    dt_PayMethod.ExportToDataSet(ds);

                    TzDataManager dM = new TzDataManager(TZ_CI, true);
                    cErr = dM.Import(TzImportKind.PayData, TzFilter.EmptyFilter | table | TzTable.Party | TzTable.PayMethod, ds);
                    if (cErr != TzCommandError.OK) { return cErr; }
                }

                // Re-reads the saved pay methods without addons, so the caller gets the current
                // table as output.
                return GetPayMethods(TZ_CI, partyFID, personRole, false);
            }
        }
	//---------------
}
