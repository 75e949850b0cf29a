/*
 * Manager for tzStammBank that removes duplicated rows, uses bulk insert and remaps each bank's
 * country reference through parent.FindID. An unresolved country fails a local import. In other
 * imports it is cleared to -1 and reported as a warning, so the row continues to the base check.
 */
using System;

using IxtaVik;
using ZenveRa;

using JalraRex.Utils;

namespace JalraRex
{
	internal class TzBankManager : TzTableManager
	{	
		#region Properties
		internal override TzTable TableEnum
		{
			get { return TzTable.tzStammBank; }
		}
		#endregion

		#region Override Functions
		internal override void Init()
		{
			base.Init();
			isRemoveDuplicatedRows	= true;
			bulkInsert		= true;
		}

		internal override TzCommandError OnCheckRow(TzDataRow row)
		{
			int tmpInt				= row[TzBankFilter.tzCountry_ID].IntValue;

			if (tmpInt != -1)
			{
				int tmpID				= -1;

				if (parent.FindID(TzTable.tzStammLand, tmpInt, ref tmpID))
				{
					row[TzBankFilter.tzCountry_ID].Value	= tmpID;

					// die Prüfung der IBAN der Bank (Hinweis IBAN-Format für SWIFT außerhalb CH) entfällt: die Bank hat in diesem
					// Schema keine Spalte IBAN (014 Obbenix.sql)
				}
				else
				{
					// Returning the AddError result lets a failure while recording the warning
					// still stop the row.
					if (parent.IsLocal)
						return TzCommandError.tzBANK_COUNTRY_NOT_FOUND;
					else
					{
						tmpInt					= -1;
						row[TzBankFilter.tzCountry_ID].Value	= tmpInt;
						TzCommandError cerr		= AddError(
							new TzWarningItem(TzCommandError.tzBANK_COUNTRY_NOT_FOUND,
											  row)
						);
						if (cerr != TzCommandError.None)
							return cerr;
					}
				}
			}
			
			return base.OnCheckRow(row);
		}
		#endregion
	}
}
