using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzTableNameAttribute.
	/// </summary>
	public class TzTableNameAttribute : Attribute
	{
		public readonly Enum Table;

		public TzTableNameAttribute(object tableEnum)
		{
			this.Table = (Enum) tableEnum;
		}
	}
}
