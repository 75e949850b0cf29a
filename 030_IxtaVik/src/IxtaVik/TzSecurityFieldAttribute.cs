using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzSecurityFieldAttribute.
	/// </summary>
	public class TzSecurityFieldAttribute : Attribute
	{
		public TzSecurityFieldAttribute()
		{
		}
	}  
}
