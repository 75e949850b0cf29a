/*
 * Serves cost-center method saves and chart-of-account reads, saves and deletes for the current
 * client. Each method is a chain of steps that returns a TzCommandError and stops at the first
 * result other than NoError. Every method builds one TzDBManager and reuses it, setting Table, the
 * selection filter and criteria before each select, count, insert, update or delete. Input comes
 * from the incoming tables (ds_in, GetDataTableIn) and results go back through AddOutTable. Adding
 * an account under a parent loads the parent's related rows, re-keys them with negative
 * placeholder IDs into one DataSet, and passes that to TzDataManager.Import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{	
	public partial class TzNetClient
	{
		#region SaveCostCenterMethod

		/// <summary>
		/// Replaces the method rows of cost center costCenterID with the incoming CostCenterMethods
		/// rows, then returns the stored set as an out table. The first error met is returned. An
		/// empty input returns CostCenterMethodCostCenterMethodsExpected before anything is
		/// deleted.
		/// </summary>
		private TzCommandError SaveCostCenterMethod(int costCenterID)
		{
			TzCommandError returnValue = TzCommandError.NoError;

			TzDataTable dtIn = new TzDataTable(TzTable.CostCenterMethods, ds_in);	//lesa inn TzDataTable

			if (dtIn.Rows.Count == 0)
				return TzCommandError.CostCenterMethodCostCenterMethodsExpected;

			TzDBManager dbMngr = new TzDBManager(this);

			#region delete old costcentermethods

			// All existing rows for this cost center are deleted before any incoming row is
			// checked or inserted, so the save replaces the old set instead of adding to it.
			dbMngr.Table = TzTable.CostCenterMethods;
			dbMngr.Criteria.Add(TzCostCenterMethodFilter.CostCenterMethodCostCenterID, TzSQLOperator.Equal, costCenterID);	//Finna kostnadastaði

			returnValue = dbMngr.dbDelete();	//bu til skipun sem eyðir úr töflu
			if (returnValue != TzCommandError.NoError)//ef að skipun á ekki við að við framkvæmum
				return returnValue;
			#endregion

			#region set new costcentermethods

			decimal totalPerc = decimal.Zero;

			#region get date for validation

			// Loads only the IDs of this client's cost centers that are salary or RSV; the group
			// makes it client AND (salary OR RSV). Every contra cost center must be in this list.
			DataTable dt_allCostCenters = null;
			dbMngr.Table = TzTable.CostCenters;
			dbMngr.SelFlt = dbMngr.SelFlt.Empty | TzCostCenterFilter.CostCenterID;
			dbMngr.Criteria.Add(TzCostCenterFilter.CostCenterClientID, TzSQLOperator.Equal, ClientID);
			dbMngr.Criteria.BeginGroup();
			dbMngr.Criteria.Add(TzCostCenterFrnFilter.CostCenterIsSalary, TzSQLOperator.Equal, true);
			dbMngr.Criteria.GroupOperator(TzSQLGroupOperator.OR);
			dbMngr.Criteria.Add(TzCostCenterFilter.CostCenterIsRsv, TzSQLOperator.Equal, true);
			dbMngr.Criteria.EndGroup();
			returnValue = dbMngr.dbSelect(out dt_allCostCenters);
			if (returnValue != TzCommandError.NoError)
				return returnValue;
			#endregion

			foreach (TzDataRow dr_in in dtIn.Rows)
			{
				// The total is checked after each row is added. For example, 60 then 50 gives 110
				// and fails on the second row, while a set summing to 100 or less passes; a total
				// under 100 is not rejected here.
				totalPerc += dr_in[TzCostCenterMethodFilter.CostCenterMethodPercent].DecimalValue;
				if (totalPerc > 100)
					return TzCommandError.CostCenterMethodPercentsMustAdd;

				// A method cannot point back at its own cost center.
				if (dr_in[TzCostCenterMethodFilter.CostCenterMethodContraCostCenterID].IntValue == costCenterID)
					return TzCommandError.CostCenterMethodSameCCExpected; // Not same Cost Center error
				// DataTable.Select runs a filter expression on the ID list loaded above; no match
				// means the contra is neither salary nor RSV for this client.
				if (dt_allCostCenters.Select(
						string.Format("costCenterID = {0}", dr_in[TzCostCenterMethodFilter.CostCenterMethodContraCostCenterID].IntValue)).Length == 0)
					return TzCommandError.CostCenterMethodSalaryOrRSvExpected; //Has to be a Salary or RSVor

				#region get contraCC and validate

				// A second lookup of the contra by ID reads IsParent. A missing row or a parent
				// cost center is rejected, so only non-parent cost centers can be contras.
				TzDataTable dt_contraCC = null;
				dbMngr.Table = TzTable.CostCenters;
				dbMngr.SelFlt = dbMngr.SelFlt.Empty | TzCostCenterFilter.CostCenterIsParent;
				dbMngr.Criteria.Add(TzCostCenterFilter.CostCenterID, TzSQLOperator.Equal, dr_in[TzCostCenterMethodFilter.CostCenterMethodContraCostCenterID].IntValue);

				returnValue = dbMngr.dbSelect(out dt_contraCC);
				if (returnValue != TzCommandError.NoError)
					return returnValue;

				if (dt_contraCC.Rows.Count == 0)
					return TzCommandError.CostCenterMethodContraCCExpected;
				if (dt_contraCC.Rows[0][TzCostCenterFilter.CostCenterIsParent].BooleanValue == true)
					return TzCommandError.CostCenterMethodContraValueExpected;
				#endregion

				dr_in.ID = -1;	//settja flaggið fyrir að þetta sé nýtt í -1;
				// Binds the row to the target cost center whatever value it came in with.
				dr_in[TzCostCenterMethodFilter.CostCenterMethodCostCenterID].Value = costCenterID;

				dbMngr.DataRow = dr_in;
				returnValue = dbMngr.dbInsert();
				if (returnValue != TzCommandError.NoError)
					return returnValue;
			}
			#endregion

			#region refresh list


			// Re-reads the saved rows with the cost center and contra cost center foreign columns
			// included, and returns them as the out table.
			dbMngr.Table = TzTable.CostCenterMethods;
			dbMngr.SelFlt = dbMngr.SelFlt.All;
			dbMngr.FrnFlt = dbMngr.FrnFlt.Empty | TzCostCenterMethodFrnFilter.CostCenterID | TzCostCenterMethodFrnFilter.CostCenterContraID;
			dbMngr.Criteria.Add(TzCostCenterMethodFilter.CostCenterMethodCostCenterID, TzSQLOperator.Equal, costCenterID);
			dtIn = null;

			returnValue = dbMngr.dbSelect(out dtIn);
			if (returnValue != TzCommandError.NoError)
				return returnValue;

			AddOutTable(dtIn);

			#endregion

			return returnValue;
		}
		#endregion
	}

	#region Coca - Chart Of Account related code

	public partial class TzNetClient
	{
		#region Method: bllGetCoa

		/// <summary>
		/// Returns the client's chart of accounts, followed by its COAView rows. GetAccAreas runs
		/// after both reads and before the two AddOutTable calls, and an error from any of the
		/// three steps returns before anything is added to the output.
		/// </summary>
		internal TzCommandError bllGetCoa()
		{
			
			TzCommandError returnValue = TzCommandError.NoError;
			TzDBManager dbMngr = new TzDBManager(this);

			dbMngr.Table = TzTable.ChartOfAccounts;
			dbMngr.SelFlt = dbMngr.SelFlt.All ^ TzCOAFilter.COAClientID;  //already have the client id
			dbMngr.Criteria.Add(TzCOAFilter.COAClientID, TzSQLOperator.Equal, ClientID);

			DataTable dt_Coa = null;
			// DESC on the IsPermanent flag puts permanent accounts first; COAName then orders the
			// accounts within each group.
			dbMngr.Order.Add(TzCOAFilter.COAIsPermanent, SortOrder.DESC);

			dbMngr.Order.Add(TzCOAFilter.COAName);

			returnValue = dbMngr.dbSelect(out dt_Coa);

			if (returnValue != TzCommandError.NoError)
				return returnValue;
			
			dbMngr.Table = TzTable.COAView;
			dbMngr.SelFlt = dbMngr.SelFlt.All;
			dbMngr.Criteria.Add(TzCOAViewFrnFilter.COAViewClientID, TzSQLOperator.Equal, ClientID);

			DataTable dt_CoaTree = null;
			returnValue = dbMngr.dbSelect(out dt_CoaTree);

			if (returnValue != TzCommandError.NoError)
				return returnValue;



			returnValue = GetAccAreas();


			if (returnValue != TzCommandError.NoError)
				return returnValue;
						
			AddOutTable(dt_Coa, null, true);
			AddOutTable(dt_CoaTree, null, true);

			return returnValue;
		}
		#endregion

		#region Method: bllSaveCoa

		/// <summary>
		/// Renames an existing account (COAID other than -1) or adds a new one (COAID -1), then
		/// returns the stored account row and its COAView rows. A new account whose parent account
		/// is not -1 is created with the parent's tree children, details, view, view state and
		/// assignment rows re-keyed under it.
		/// </summary>
		internal TzCommandError bllSaveCoa()
		{
			TzCommandError retval = TzCommandError.NoError;

			// Checks the ChartOfAccounts input against a count of 1 and the COAID, COAName and
			// COAParentAccount columns; only the first row is read below.
			retval = TzDataManager.CheckInputValues(this, TzTable.ChartOfAccounts, 1, TzFilter.EmptyFilter
				| TzCOAFilter.COAID
				| TzCOAFilter.COAName
				| TzCOAFrnFilter.COAParentAccount);

			if (retval != TzCommandError.NoError)
				return retval;

			DataRow dr_In = GetDataTableIn(TzTable.ChartOfAccounts).Rows[0];

			int coaID = new TzDataRow(dr_In).PKey.IntValue;
			string name = new TzDataRow(dr_In)[TzCOAFilter.COAName].StringValue;
			int parentAcc = new TzDataRow(dr_In)[TzCOAFrnFilter.COAParentAccount].IntValue;


			// The fresh row carries only ID, name and IsPermanent false, so no other input column
			// reaches the database through it.
			TzDataRow dr_new = new TzDataRow(TzTable.ChartOfAccounts);

			dr_new[TzCOAFilter.COAID].Value = coaID;
			dr_new[TzCOAFilter.COAName].Value = name;
			dr_new[TzCOAFilter.COAIsPermanent].Value = false;


			TzDBManager dbMngr = new TzDBManager(this);
			
			// Check if it exists.....
			int count = 0;

			dbMngr.Table = TzTable.ChartOfAccounts; 
			// The name check runs for both update and add. Any account of this client with the
			// same name, including the one being saved, makes count nonzero and returns
			// coaAlreadyExistError.
			dbMngr.Criteria.Add(TzCOAFilter.COAName, TzSQLOperator.Equal, dr_new[TzCOAFilter.COAName].Value, true);
			dbMngr.Criteria.Add(TzCOAFilter.COAClientID, TzSQLOperator.Equal, ClientID, true);

			retval = dbMngr.dbCount(out count);

			if (retval != TzCommandError.NoError)
				return retval;

			if (count != 0)
				return TzCommandError.coaAlreadyExistError;


			//Update..
			if (coaID != -1)
			{
				if (!Access(TzAccessMethod.Edit))
					return TzCommandError.AccessDenied;

				dbMngr.DataRow = dr_new;

				dbMngr.UpdFlt = dbMngr.UpdFlt.Empty | TzCOAFilter.COAName; //the only thing that can be changed

				// Criteria on both ID and client confine the update to this client's account.
				dbMngr.Criteria.Add(TzCOAFilter.COAID, TzSQLOperator.Equal, coaID, true);
				dbMngr.Criteria.Add(TzCOAFilter.COAClientID, TzSQLOperator.Equal, ClientID, true);

				retval = dbMngr.dbUpdate();

				if (retval != TzCommandError.NoError)
					return retval;
			}
			else //Added
			{
				if (!Access(TzAccessMethod.Add))
					return TzCommandError.AccessDenied;

                DataSet ds2 = new DataSet();

				// -2 is the placeholder key of the new account. The tree children, view rows and
				// new account row below all carry it, which links them inside ds2 until Import
				// runs; the real ID is read back from LastID afterwards.
				coaID = -2; //new flag...	

				if (parentAcc != -1)
                {
                    // value is taken from dataRow after DB SELECT (no predifend)
                    int parentID = parentAcc;

                    // The parent must exist for this client; otherwise coaProcessingExpected is
                    // returned.
                    int parentCount = 0;
                    dbMngr.Table = TzTable.ChartOfAccounts;
                    dbMngr.Criteria.Add(TzCOAFilter.COAID, TzSQLOperator.Equal, parentID, true);
                    dbMngr.Criteria.Add(TzCOAFilter.COAClientID, TzSQLOperator.Equal, ClientID, true);

                    retval = dbMngr.dbCount(out parentCount);

                    if (retval != TzCommandError.NoError)
                        return retval;

                    if (parentCount == 0)
                        return TzCommandError.coaProcessingExpected;

                    //move whole account
                    dbMngr.Table = TzTable.COATreeView;
                    // Loads the parent's tree children in row order and re-parents each to the
                    // placeholder. The table returned by CoaTreeBuilder.Sort is the one exported
                    // to ds2.
                    dbMngr.SelFlt = dbMngr.SelFlt.All;
                    dbMngr.Criteria.Add(TzCOATreeViewFilter.COATreeViewParentID, TzSQLOperator.Equal, parentID, true);
                    dbMngr.Criteria.Add(TzCOATreeViewFrnFilter.COATreeViewClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
                    dbMngr.Order.Add(TzCOATreeViewFilter.COATreeViewRow);

                    TzDataTable dtTreeChildren = null;
                    retval = dbMngr.dbSelect(out dtTreeChildren);

                    if (retval != TzCommandError.NoError)
                        return retval;

                    foreach (TzDataRow drChild in dtTreeChildren.Rows)
                        drChild[TzCOATreeViewFilter.COATreeViewParentID].Value = coaID;

					bool salaryChild = false;
                    TzDataTable dtSChild = CoaTreeBuilder.Sort(dtTreeChildren, null, out salaryChild);


                    dtSChild.ExportToDataSet(ds2);

                    //move subcoa
                    dbMngr.Table = TzTable.COADetails;
                    // The parent's COADetails rows are given ID -1, which flags them as new rows,
                    // while their other values are kept.
                    dbMngr.Criteria.Add(TzCounterDetailFrnFilter.CounterDetailCOAID, TzSQLOperator.Equal, parentID, true);
					dbMngr.SelFlt = dbMngr.SelFlt.All;
					TzDataTable dtSubCoa = null;
                    retval = dbMngr.dbSelect(out dtSubCoa);

                    if (retval != TzCommandError.NoError)
                        return retval;

                    // Create NEW connection to CounterDetailas from coaID and delete the connnection from the old ID
                    foreach (TzDataRow drsubSelect in dtSubCoa.Rows)
                        drsubSelect.ID = -1;


                    



                    //move coaView
                    dbMngr.Table = TzTable.COAView;
                    dbMngr.Criteria.Add(TzCOAViewFilter.COAViewCOAID, TzSQLOperator.Equal, parentID, true);
					dbMngr.SelFlt = dbMngr.SelFlt.All;
					TzDataTable dtOld_COAView;
                    retval = dbMngr.dbSelect(out dtOld_COAView);

                    if (retval != TzCommandError.NoError)
                        return retval;

                    // move state -> new state
                    Dictionary<int, int> treeIDs_allMoved = new Dictionary<int, int>();
                    // View rows get distinct keys -2, -3 and so on, because the pre-decrement
                    // skips -1. With two rows, old IDs 10 and 11 map to -2 and -3. The map lets
                    // each state row find its view row's new key, and each view row moves to the
                    // placeholder account.
                    int ids = -1;  // make the new tree ids negative int. 
                    foreach (TzDataRow dr in dtOld_COAView.Rows)
                    {
                        treeIDs_allMoved.Add(dr.ID, --ids);
                        dr.ID = ids;
                        dr[TzCOAViewFilter.COAViewCOAID].Value = coaID; //move to the new one
                    }

                    dbMngr.Table = TzTable.COATreeViewState;
                    dbMngr.Criteria.Add(TzCOATreeViewStateFrnFilter.COAFID, TzSQLOperator.Equal, parentID, true);
					dbMngr.SelFlt = dbMngr.SelFlt.All;
					TzDataTable dtState;
                    retval = dbMngr.dbSelect(out dtState);

                    if (retval != TzCommandError.NoError)
                        return retval;

                    foreach (TzDataRow dr in dtState.Rows)
                    {
                        dr.ID = -1;
                        // Each state row takes its view row's new negative key from the map. A
                        // TreeViewID that is not among the view rows loaded above makes the
                        // Dictionary indexer throw KeyNotFoundException.
                        dr[TzCOATreeViewStateFilter.COATreeViewStateTreeViewID].Value = treeIDs_allMoved[dr[TzCOATreeViewStateFilter.COATreeViewStateTreeViewID].IntValue];
                    }

                    // move assignment connection
                    dbMngr.Table = TzTable.Assignment;
                    dbMngr.Criteria.Add(TzAssignmentFrnFilter.AssignmentCOAID, TzSQLOperator.Equal, parentID, true);
					dbMngr.SelFlt = dbMngr.SelFlt.All;
					TzDataTable dtAssignmentPar;
                    retval = dbMngr.dbSelect(out dtAssignmentPar);

                    if (retval != TzCommandError.NoError)
                        return retval;

                    // The parent's assignment rows are flagged new with ID -1 and exported with
                    // the other re-keyed tables.
                    foreach (TzDataRow dr in dtAssignmentPar.Rows)
                        dr.ID = -1;

                    dtSubCoa.ExportToDataSet(ds2);
                    dtOld_COAView.ExportToDataSet(ds2);
                    dtState.ExportToDataSet(ds2);
                    dtAssignmentPar.ExportToDataSet(ds2);
                }

                // Without a parent, only this row and the account areas reach ds2.
                dr_new[TzCOAFilter.COAID].Value = coaID;
                ds2.Tables.Add(dr_new.ExportToDataTable());

                //Tree builder..
                dbMngr.Table = TzTable.AccountAreas;
                // The client's account areas, in index order, are added to ds2 with the rest for
                // the CoaImp import.
                dbMngr.SelFlt = dbMngr.SelFlt.All;
				dbMngr.Criteria.Add(TzAccountAreaFilter.AccountAreaClientID, TzSQLOperator.Equal, ClientID);
				dbMngr.Order.Add(TzAccountAreaFilter.AccountAreaIndex);
				DataTable dtLoc = null;
                retval = dbMngr.dbSelect(out dtLoc);

				if (retval != TzCommandError.NoError)
					return retval;

				ds2.Tables.Add(dtLoc);
                TzDataManager dataMngr = new TzDataManager(this, true);
                // Imports ds2 for the listed tables. The new account's key is then read from the
                // ChartOfAccounts manager's LastID, replacing the -2 placeholder for the out-table
                // queries.
                retval = dataMngr.Import(TzImportKind.CoaImp, 
					TzFilter.EmptyFilter 
					| TzTable.ChartOfAccounts 
					| TzTable.COAView 
					| TzTable.COATreeView 
					| TzTable.COADetails 
					| TzTable.COATreeViewState 
					| TzTable.Assignment,
					ds2, false);

				if (retval != TzCommandError.NoError)
					return retval;

                coaID = ((TzCOAManager)dataMngr.GetManager(TzTable.ChartOfAccounts)).LastID;
            }

            // Building OutTable...
            dbMngr.Table = TzTable.ChartOfAccounts;
            // Both paths end here: the account row and its COAView rows are re-read by the final
            // coaID and client and returned.
            dbMngr.SelFlt = dbMngr.SelFlt.All;
            dbMngr.Criteria.Add(TzCOAFilter.COAID, TzSQLOperator.Equal, coaID, true);
            dbMngr.Criteria.Add(TzCOAFilter.COAClientID, TzSQLOperator.Equal, ClientID, true);
			DataTable dtCOA;
            retval = dbMngr.dbSelect(out dtCOA);

            if (retval != TzCommandError.NoError)
                return retval;


            dbMngr.Table = TzTable.COAView;
            dbMngr.SelFlt = dbMngr.SelFlt.All;
            dbMngr.Criteria.Add(TzCOAViewFilter.COAViewCOAID, TzSQLOperator.Equal, coaID, true);
            dbMngr.Criteria.Add(TzCOAViewFrnFilter.COAViewClientID, TzSQLOperator.Equal, ClientID, true);
			DataTable dtCoaView;
            retval = dbMngr.dbSelect(out dtCoaView);

            if (retval != TzCommandError.NoError)
                return retval;

            AddOutTable(dtCOA, null, true);
            AddOutTable(dtCoaView, null, true);

            return retval;
        }
		#endregion

		#region Method: bllDeleteCoa.
		/// <summary>
		/// Deletes one account of this client and its dependent rows, refusing permanent accounts.
		/// A copy of the input table is echoed back as output.
		/// </summary>
		internal TzCommandError bllDeleteCoa()
        {
            TzCommandError retval = TzCommandError.NoError;

            retval = TzDataManager.CheckInputValues(this, TzTable.ChartOfAccounts, 1, TzFilter.EmptyFilter |
                TzCOAFilter.COAID);

            if (retval != TzCommandError.NoError)
                return retval;



			DataTable dt_In = GetDataTableIn(TzTable.ChartOfAccounts);

			TzDataRow dr = new TzDataRow(GetDataTableIn(TzTable.ChartOfAccounts).Rows[0]);

            TzDBManager dbMngr = new TzDBManager(this);

            //Check if permanent...
            dbMngr.Table = TzTable.ChartOfAccounts;
            dbMngr.SelFlt = dbMngr.SelFlt.Empty | TzCOAFilter.COAIsPermanent;
			
            dbMngr.Criteria.Add(TzCOAFilter.COAClientID, TzSQLOperator.Equal, ClientID);
			// Reads IsPermanent for this ID within the client. Anything other than exactly one
			// row, such as an ID from another client, returns coaProcessingExpected.
			dbMngr.Criteria.Add(TzCOAFilter.COAID, TzSQLOperator.Equal, dr.PKey.IntValue);

            DataTable iflag_dt;
            retval = dbMngr.dbSelect(out iflag_dt);

            if (retval != TzCommandError.NoError)
                return retval;

			if (iflag_dt.Rows.Count != 1)
				return TzCommandError.coaProcessingExpected;


			TzDataRow iflag_dr = new TzDataRow(iflag_dt.Rows[0]);

			if (iflag_dr[TzCOAFilter.COAIsPermanent].BooleanValue == true)
                return TzCommandError.coaCannotDeletePermanentCategory;



            // Dependents are deleted first: details, tree rows that have this account as parent,
            // view state and view rows. The account row goes last, so a failure at any earlier
            // step leaves the account row in place.
            dbMngr.Table = TzTable.COADetails;
            dbMngr.Criteria.Add(TzCounterDetailFrnFilter.CounterDetailCOAID, TzSQLOperator.Equal, dr.PKey.IntValue);

            retval = dbMngr.dbDelete();
            if (retval != TzCommandError.NoError)
                return retval;


            dbMngr.Table = TzTable.COATreeView;
            dbMngr.Criteria.Add(TzCOATreeViewFilter.COATreeViewParentID, TzSQLOperator.Equal, dr.PKey.IntValue);
            retval = dbMngr.dbDelete();

            if (retval != TzCommandError.NoError)
                return retval;

            dbMngr.Table = TzTable.COATreeViewState;
            dbMngr.Criteria.Add(TzCOATreeViewStateFrnFilter.COAFID, TzSQLOperator.Equal, dr.PKey.IntValue); 
            retval = dbMngr.dbDelete();

            if (retval != TzCommandError.NoError)
                return retval;

            dbMngr.Table = TzTable.COAView;
			dbMngr.Criteria.Add(TzCOAViewFilter.COAViewCOAID, TzSQLOperator.Equal, dr.PKey.IntValue);

			retval = dbMngr.dbDelete();

            if (retval != TzCommandError.NoError)
                return retval;

            dbMngr.Table = TzTable.ChartOfAccounts;
			dbMngr.Criteria.Add(TzCOAFilter.COAID, TzSQLOperator.Equal, dr.PKey.IntValue);

			retval = dbMngr.dbDelete();

            if (retval != TzCommandError.NoError)
                return retval;

			// Returns a copy of the input table, so the output does not share the incoming
			// DataTable object.
			AddOutTable(dt_In.Copy(), null, true);
			
			return retval;
        }
		#endregion

		#endregion
	}
}
