/*
 * Empty abstract layer between TzCOABaseReport and the reports deriving from it.
 */
namespace JalraRex
{
	internal abstract class TzGLCOABaseReport : TzCOABaseReport
	{
	}
}
