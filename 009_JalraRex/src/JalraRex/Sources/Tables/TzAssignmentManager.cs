/*
 * Row check for tzBGRZuordnung that rewrites each foreign reference from its import ID to the ID
 * returned by parent.FindID before the base check runs. The link to a tzBGRBeleg record is
 * mandatory. The three position links and the document-type link are optional, and -1 means unset
 * and is skipped. The first reference that cannot be resolved stops the check with an error naming
 * its kind, and columns rewritten before it keep their new values.
 */
using IxtaVik;
using ZenveRa;

using JalraRex.Utils;

namespace JalraRex
{
	internal class TzAssignmentManager : TzTableManager
	{	
		#region Properties
		internal override TzTable TableEnum
		{
			get { return TzTable.tzBGRZuordnung; }
		}
		#endregion

		#region Override Functions
		internal override void Init()
		{
			base.Init();
			bulkInsert		= true;
		}

		internal override TzCommandError OnCheckRow(TzDataRow row)
		{
			// There is no -1 test here: the Vorgang link is always looked up, so an unset value
			// fails with tzBGRZUORDNUNG_UNBEKANNTER_BELEG unless FindID maps it.
			int tmpInt				= row[TzAssignmentFilter.tzVorgang_ID].IntValue;
			int tmpID				= -1;

			if (parent.FindID(TzTable.tzBGRBeleg, tmpInt, ref tmpID))
				row[TzAssignmentFilter.tzVorgang_ID].Value		= tmpID;
			else
				return TzCommandError.tzBGRZUORDNUNG_UNBEKANNTER_BELEG;
			
			// Position 1 resolves against tzBGRDebitorPosition, while positions 2 and 3 both
			// resolve against tzBGRBelegPosition but report different errors.
			tmpInt			= row[TzAssignmentFilter.tzVorgangPosition1_ID].IntValue;
			if (tmpInt != -1)
			{
				tmpID		= -1;
				if (parent.FindID(TzTable.tzBGRDebitorPosition, tmpInt, ref tmpID))
					row[TzAssignmentFilter.tzVorgangPosition1_ID].Value		= tmpID;
				else
					return TzCommandError.tzBGRZUORDNUNG_UNBEKANNTE_DEBITORENPOSITION;
			}

			tmpInt			= row[TzAssignmentFilter.tzVorgangPosition2_ID].IntValue;
			if (tmpInt != -1)
			{
				tmpID		= -1;
				if (parent.FindID(TzTable.tzBGRBelegPosition, tmpInt, ref tmpID))
					row[TzAssignmentFilter.tzVorgangPosition2_ID].Value		= tmpID;
				else
					return TzCommandError.tzBGRZUORDNUNG_UNBEKANNTE_KREDITORENPOSITION;
			}

			tmpInt			= row[TzAssignmentFilter.tzVorgangPosition3_ID].IntValue;
			if (tmpInt != -1)
			{
				tmpID		= -1;
				if (parent.FindID(TzTable.tzBGRBelegPosition, tmpInt, ref tmpID))
					row[TzAssignmentFilter.tzVorgangPosition3_ID].Value		= tmpID;
				else
					return TzCommandError.tzBGRZUORDNUNG_UNBEKANNTE_BEZAHLUNGSPOSITION;
			}

			tmpInt			= row[TzAssignmentFilter.tzFibuDokument_ID].IntValue;
			if (tmpInt != -1)
			{
				tmpID		= -1;
				if (parent.FindID(TzTable.tzBGRFibuDokument, tmpInt, ref tmpID))
					row[TzAssignmentFilter.tzFibuDokument_ID].Value		= tmpID;
				else
					return TzCommandError.tzBGRZUORDNUNG_UNBEKANNTER_FIBUDOKUMENTTYP;
			}

			return base.OnCheckRow(row);
		}
		#endregion
	}
}
