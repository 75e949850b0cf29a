/*
 * State flag for one chart-of-accounts tree item within a counter. The two IDs can be set only
 * inside the assembly, while COAItem, tagged MapHide, can hold the tree item object itself.
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("F48E675E-BD7D-4F74-9473-2C5C6359CA04")]
	[ComVisible(true)]
	[Map("CounterDetail")]
	public class CounterDetail : TzDataRow<int>, ICounterDetail
	{
		#region Properties

		[Map("counterDetailID")]	public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("counterFID")]			public int CounterID { get; internal set; }
		[Map("coaTreeViewFID")]		public int CoaTreeViewID { get; internal set; }
		[Map("state")]				public bool State { get; set; }

		[MapHide]
		public COATreeView COAItem { get; set; }
		#endregion
	}
}
