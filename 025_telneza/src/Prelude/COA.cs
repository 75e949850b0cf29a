/*
 * Chart-of-accounts row with a name and a master flag. It also holds the in-memory collections
 * built around the chart: tree items, nodes, views and an int-keyed lookup of node lists. The
 * public lists have internal setters and reach COM as non-generic IList through ICOA. Reset builds
 * all four collections fresh after base.Reset, so they start empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("263E19CF-E683-47D8-8999-AA9E53D52D10")]
	[ComVisible(true)]
	[Map("COA")]
	public class COA : TzDataRow<int>, ICOA
	{
		#region Properties
		[Map("coaID")]					public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("name")]					public string Name { get; set; }
		[Map("isMaster")]				public bool IsMaster { get; set; }

		[MapHide]
		public List<COATreeView> TreeItems { get; internal set; }
		[MapHide]
		IList ICOA.TreeItems { get { return this.TreeItems ; } }

		[MapHide]
		public List<COATreeView> Nodes { get; internal set; }

		[MapHide]
		IList ICOA.Nodes { get { return this.Nodes; } }
		[MapHide]
			
		public List<COAView> COAViews { get; internal set; }
		
		[MapHide]
		IList ICOA.COAViews { get { return this.COAViews; } }

		/// <summary>
		/// Internal only; it groups tree view lists under an int key and, like the lists, is
		/// rebuilt empty by Reset.
		/// </summary>
		[MapHide]
		internal Dictionary<int, List<COATreeView>> DictNodes { get; set; }

		#endregion
		
		#region Methods
		
		public override void Reset()
		{
			base.Reset();
			this.TreeItems = new List<COATreeView>();
			this.Nodes = new List<COATreeView>();
			this.COAViews = new List<COAView>();
			this.DictNodes = new Dictionary<int, List<COATreeView>>();
		}

		public override string ToString()
		{
			return Name;
		}
		#endregion
	}
}
