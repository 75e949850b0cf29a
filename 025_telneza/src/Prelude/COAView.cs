using System.Runtime.InteropServices;

namespace TelneZa
{
	/// <summary>
	/// Named view of a chart of accounts, where CoaFID holds the ID of the chart it belongs to. ID
	/// just forwards to the base row.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("753692C3-A60B-4013-A198-051F2EE969D0")]
	[ComVisible(true)]
	[Map("COAView")]
	public class COAView : TzDataRow<int>, ICOAView
	{
		#region Properties

		[Map("coaViewID")]			public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("coaFID")]				public int CoaFID { get; set; }
		[Map("name")]				public string Name { get; set; }

		#endregion
	}
}
