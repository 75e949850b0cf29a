/*
 * Empty abstract report base deriving directly from TzReportBase, without members.
 */
using IxtaVik;

namespace JalraRex
{
	internal abstract class TzGLReport : TzReportBase
	{
	}
}
