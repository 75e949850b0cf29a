/*
 * Validates an imported cost-center-method row by translating its father and child cost center
 * FIDs to local cost center IDs through the parent's lookup, writing each back into the row, then
 * running the base check.
 */
using IxtaVik;

namespace JalraRex
{
	class TzCostCenterMethodManager : TzTableManager
	{
		internal override TzTable TableEnum
		{
			get { return TzTable.tbCostCenterMethod; }
		}

		internal override TzCommandError OnCheckRow(TzDataRow row)
		{
			int costCenterFatherFID = row[TzCostCenterMethodFilter.fammilyCCID].IntValue;
			int costCenterFatherID = -1;
			// A FID with no matching cost center rejects the row before the child link is checked.
			if (parent.FindID(TzTable.tbCostCenter, costCenterFatherFID, ref costCenterFatherID))
			{
				// we save CC to CC
				row[TzCostCenterMethodFilter.fammilyCCID].Value =
					costCenterFatherID;
			}
			else
			{
				return TzCommandError.csmciInvalidCostCenteraFID;
			}
			int costCenterChildFID = row[TzCostCenterMethodFilter.childCCID].IntValue;
			int costCenterChildID = -1;
			if (parent.FindID(TzTable.tbCostCenter, costCenterChildFID, ref costCenterChildID))
			{
				// we save CC to CC
				row[TzCostCenterMethodFilter.childCCID].Value =
					costCenterChildID;
			}
			else
			{
				return TzCommandError.csmciInvalidCostCenteraFID;
			}

			return base.OnCheckRow(row);
		}
	}
}
