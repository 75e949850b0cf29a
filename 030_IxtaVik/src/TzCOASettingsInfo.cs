/*
 * Holds chart, view and area ids, each -1 by default, plus isMaster. Int32 and int are one type,
 * and no SetID call names an identifier.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCOASettingsInfo.
	/// </summary>
	public class TzCOASettingsInfo : TzInfo
	{
		#region Constructors
		public TzCOASettingsInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("coaID", typeof(Int32), -1);
			AddField("coaViewID", typeof(Int32), -1);
			AddField("accAreaID", typeof(int), -1);
			AddField("isMaster", typeof(bool), false);
		}
		#endregion
	}
}
