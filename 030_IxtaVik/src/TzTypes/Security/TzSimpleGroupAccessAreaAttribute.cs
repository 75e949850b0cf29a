/*
 * Group attribute variant that always passes true as the simple flag to its base.
 */
namespace IxtaVik
{
	public class TzSimpleGroupAccessAreaAttribute : TzGroupAccessAreaAttribute
	{
		public TzSimpleGroupAccessAreaAttribute(TzGroupAccessArea groupArea, TzGroupAccessArea sarParentGroup): 
		  base(groupArea, sarParentGroup, true)
		{
		}
	}
}
