/*
 * Table manager for tzStammBankschnittstelle that only names its table and otherwise keeps the
 * base behaviour.
 */
using IxtaVik;
using ZenveRa;

using JalraRex.Utils;

namespace JalraRex
{
	internal class TzBankConnectionSettingsManager : TzTableManager
	{	
		#region Properties
		internal override TzTable TableEnum
		{
			get { return TzTable.tzStammBankschnittstelle; }
		}
		#endregion
	}
}
