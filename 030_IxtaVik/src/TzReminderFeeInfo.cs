/*
 * Holds one reminder fee row: an id that defaults to -1, then dayorder, days and fee, all starting
 * at 0. reminderFeeID is the identifier.
 */
namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzReminderFeeInfo.
	/// </summary>
	public class TzReminderFeeInfo : TzInfo
	{
		#region Constructors
		public TzReminderFeeInfo()
		{ }
		#endregion

		#region InitFields
		protected override void InitFields()
		{
			base.InitFields();
			AddField("reminderFeeID" , typeof(int), -1);
			AddField("dayorder", typeof(int), 0);
			AddField("days", typeof(int), 0);
			AddField("fee", typeof(decimal), 0);

			SetID("reminderFeeID");
		}
		#endregion
	}
}
