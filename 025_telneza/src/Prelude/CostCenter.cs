/*
 * Cost center row with code, name, comment, flags and a start and end date, plus the list of
 * CostCenterMethod rows attached to it. Methods has an internal setter and reaches COM as a plain
 * IList. Reset replaces it with an empty list before base.Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("222FDC86-2A31-435C-A344-E5A50F4A8BB9")]
	[ComVisible(true)]
	[Map("CostCenter")]
	public class CostCenter : TzDataRow<int>, ICostCenter
	{
		#region Properties

		[Map("costCenterID")]		public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("code")]				public string Code { get; set; }
		[Map("name")]				public string Name { get; set; }
		[Map("comment")]			public string Comment { get; set; }
		[Map("isInactive")]			public bool IsInactive { get; set; }
		[Map("isMethod")]			public bool IsMethod { get; set; }
		[Map("isProject")]			public bool IsProject { get; set; }
		[Map("isGroup")]			public bool IsGroup { get; set; }
		[Map("startDate")]			public DateTime StartDate { get; set; }
		[Map("endDate")]			public DateTime EndDate { get; set; }

		[MapHide]
		public List<CostCenterMethod> Methods { get; internal set; }

		[MapHide]
		IList ICostCenter.Methods { get { return this.Methods; } }

		#endregion
		
		#region Methods
		
		public override void Reset()
		{
			this.Methods = new List<CostCenterMethod>();
			base.Reset();
		}
		
		/// <summary>
		/// Unlike most rows here, the separator has no spaces, so Code "CC1" and Name "Sales" give
		/// "CC1-Sales".
		/// </summary>
		public override string ToString()
		{
			return Code + "-" + Name;
		}
		#endregion
	}
}
