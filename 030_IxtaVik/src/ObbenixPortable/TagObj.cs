/*
 * Wraps a single object of any type in a public field.
 */
namespace IxtaVik
{
	public class TagObj
	{
		public object Obj;
	}
}
