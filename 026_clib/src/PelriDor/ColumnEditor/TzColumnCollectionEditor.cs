/*
 * A design-time collection editor that offers TzColumn as the only new item type. It names each
 * new column, for both name and caption, "column" plus the grid's current column count: with three
 * columns the new one is "column3". Context.Instance must be a TzGrid.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace PelriDor
{
	public class TzColumnCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		Type[] types;

		public TzColumnCollectionEditor(Type _type) : 
			base(_type)
		{
			this.types = new Type[] { typeof(TzColumn) };
		}

		protected override Type[] CreateNewItemTypes()
		{
			return this.types;
		}
		protected override object CreateInstance(Type itemType)
		{
			return new TzColumn("column" + ((TzGrid) this.Context.Instance).Columns.Count , 
										"column" + ((TzGrid) this.Context.Instance).Columns.Count);
		}

	}
}
