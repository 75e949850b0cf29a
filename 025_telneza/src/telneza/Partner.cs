using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
	/// <summary>
	/// Partner des Mandanten (Tabelle "Partner", CMD_PARTNER_GET_ALL).
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[Map("Partner")]
	public class Partner : TzDataRow<int>, IPartner
	{
		#region Properties

		[Map("partnerID")]		public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("name")]			public string Name { get; set; }
		[Map("description")]	public string Description { get; set; }
		[Map("participation")]	public decimal Participation { get; set; }

		#endregion
	}
}
