using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzDefaultFieldAttribute.
	/// </summary>
	public class TzDefaultFieldAttribute : Attribute
	{
		public TzDefaultFieldAttribute()
		{
		}
	}
}
