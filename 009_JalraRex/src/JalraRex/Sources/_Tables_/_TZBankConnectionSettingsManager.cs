using IxtaVik;
using ZenveRa;

using JalraRex.Utils;
using JalraRex.Utils.DB;
using JalraRex.Utils.Helpers;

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
