/*
 * Checks and post-processes imported counter-detail rows, with bulk insert switched on in Init.
 * OnCheckRow maps the father and child statement FIDs to local IDs through the parent's lookups,
 * writing them back into the row, and rejects a pair whose two statements carry different COA
 * templates. After import, PostImport loads every statement with coaBook 3 for the current client
 * and deletes the coaBook 3 counter-detail rows whose father is that statement, logging each
 * deletion. Any database error stops PostImport and is returned at once.
 */
using System;
using System.Data;
using System.Collections;
using IxtaVik;

namespace JalraRex
{
	class TzCounterDetailManager : TzTableManager
	{
		internal override TzTable TableEnum
		{
			get { return TzTable.tbCounterDetail; }
		}

		internal override void Init()
		{
			base.Init();
			bulkInsert = true;
		}

		internal override TzCommandError OnCheckRow(TzDataRow row)
		{
			int statementFatherFID = row[TzCounterDetailFilter.coaTreeViewFID].IntValue;
			int statementFatherID = -1;
			// A missing father yields the StatementA error and a missing child the StatementB
			// error, so the caller can tell which link failed.
			if (parent.FindID(TzTable.tbStatement, statementFatherFID, ref statementFatherID))
			{
				// we save statementto statement
				row[TzCounterDetailFilter.coaTreeViewFID].Value =
					statementFatherID;
			}
			else
			{
				return TzCommandError.cmcrInvalidStatementAFID;
			}
			int statementChildFID = row[TzCounterDetailFilter.childCoaTreeViewFID].IntValue;
			int statementChildID = -1;
			if (parent.FindID(TzTable.tbStatement, statementChildFID, ref statementChildID))
			{
				// we save statementto statement
				row[TzCounterDetailFilter.childCoaTreeViewFID].Value =
					statementChildID;
			}
			else
			{
				return TzCommandError.cmcrInvalidStatementBFID;
			}
			// Both statements are looked up by the FIDs held in the local variables, since the row
			// fields now contain local IDs.
			TzDataRow father = parent.FindRow(TzTable.tbStatement, statementFatherFID);
			TzDataRow child =parent.FindRow(TzTable.tbStatement, statementChildFID);
			if (father[TzCOATreeViewFilter.coaTemplateFID].IntValue != 
				child[TzCOATreeViewFilter.coaTemplateFID].IntValue)
			{
				return TzCommandError.csmcimStatementMethodErrorImportRejected;
			}
			return base.OnCheckRow(row);
		}

		internal override TzCommandError PostImport()
		{
			TzDataTable aRows = null;
			dbm.Table = TzTable.tbStatement;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzCOATreeViewFilter.coaBook, TzSQLOperator.soEqual, 3, true);
			dbm.Criteria.Add(TzCOATreeViewFrnFilter.clientFID, TzSQLOperator.soEqual, parent.clientID, true);
			TzCommandError error = dbm.dbSelect(out aRows);
			if (error != TzCommandError.csmcrOK)
			{
				return error;
			}
			// this double loop ensures to delete also recursivley rows which had antecessors deleted
			foreach (TzDataRow aRow in aRows.Rows)
			{
				// IDs holds the statement IDs to query in the next pass; it starts with the
				// current statement only.
				IList IDs = new ArrayList();
				IDs.Add(aRow.ID);
				bool foundExtraIDs = true;
				while ((IDs.Count != 0)&foundExtraIDs)
				{
					foundExtraIDs = false;

					DataTable ExtraTable = null;

					dbm.Table = TzTable.tbCounterDetail;
					dbm.SelFlt = dbm.SelFlt.All;
					// Delete all lines which has a child of CoA. coa Ledger must be residual
					dbm.Criteria.Add(TzCounterDetailFilter.coaTreeViewFID, TzSQLOperator.soIn, IDs, true);
					dbm.Criteria.Add(TzCounterDetailFrnFilter.coaBook, TzSQLOperator.soEqual, (byte)3, true);
					error = dbm.dbSelect(out ExtraTable);
					if (error != TzCommandError.csmcrOK)
					{
						return error;
					}
					IDs.Clear();
					// When nothing matches, IDs stays empty after the Clear above, which ends the
					// while loop.
					if (ExtraTable != null && ExtraTable.Rows.Count > 0)
					{
						for (int i = 0; i < ExtraTable.Rows.Count; i++)
						{
							DataRow row = ExtraTable.Rows[i];
							if ((int)row["coaTreeViewFID"] == aRow.ID)
							{
								TzDataTable faRow = null;
								dbm.Table = TzTable.tbStatement;
								dbm.SelFlt = dbm.SelFlt.All;
								dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.soEqual, (int)row["coaTreeViewFID"], true);
								error = dbm.dbSelect(out faRow);
								if (error != TzCommandError.csmcrOK)
								{
									return error;
								}
								// The statement row is fetched again only to attach it to the
								// protocol entry before its counter detail is deleted.
								errProtocol.Add(new TzErrorItem(TzCommandError.cmcrStatementMethodDeleted, faRow.Rows[0]));
								dbm.Table = TzTable.tbCounterDetail;
								dbm.Criteria.Add(TzCounterDetailFilter.ID, TzSQLOperator.soEqual, (int)row["counterDetID"], true);
								error = dbm.dbDelete();
								if (error != TzCommandError.csmcrOK)
								{
									return error;
								}
								// Removing a row shifts later rows down: with rows [a, b],
								// deleting a at i = 0 moves b to index 0, and the decrement makes
								// the loop visit it next.
								ExtraTable.Rows.RemoveAt(i);
								// Correct counter for while loop
								i--;
							}
							else if (!IDs.Contains((int)row["coaTreeViewFID"]))
							{
								foundExtraIDs = true;
								IDs.Add((int)row["coaTreeViewFID"]);
							}
						}
					}
					else
					{
						IDs.Clear();
					}
				}
			}
			return base.PostImport();
		}
	}
}
