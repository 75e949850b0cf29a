/*
 * Pairs a table enum with the fields in that table that refer to the rows being removed; ToString
 * appends the enum.
 */
using System;
using System.Collections.Generic;

namespace IxtaVik
{
	public class TzRemoveItem
	{
		public readonly Enum tableEnum;
		public List<Enum> dependentFields = null;

		public TzRemoveItem(Enum tableEnum)
		{
			this.tableEnum = tableEnum;
			this.dependentFields = new List<Enum>();
		}

		public override string ToString()
		{
			return base.ToString() + "-" + tableEnum.ToString();
		}
	}
}
