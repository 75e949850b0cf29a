/*
 * Table manager for tzStammAutotext whose only change to the base behaviour is enabling bulk
 * insert after base initialisation.
 */
using IxtaVik;
using ZenveRa;
using JalraRex.Utils;

namespace JalraRex
{
	internal class TzAutoTextManager : TzTableManager
	{
		#region Properties
		internal override TzTable TableEnum
		{
			get { return TzTable.tzStammAutotext; }
		}
		#endregion

		#region Override Functions
		internal override void Init()
		{
			base.Init();
			bulkInsert		= true;
		}
		#endregion
	}
}
