/*
 * Attribute holding a TzSarGroup, built at construction from a group area, a parent group and a
 * simple flag.
 */
using System;

namespace IxtaVik
{
	public class TzGroupAccessAreaAttribute : System.Attribute
	{
		public readonly TzSarGroup sarGroup;

		public TzGroupAccessAreaAttribute(TzGroupAccessArea groupArea, TzGroupAccessArea sarParentGroup, bool isSimple = false)
		{
		  sarGroup = new TzSarGroup (groupArea, sarParentGroup, isSimple);
		}
	}
}
