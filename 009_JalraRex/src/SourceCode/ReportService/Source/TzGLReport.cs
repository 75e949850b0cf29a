using ZenveRa.Constants;
using IxtaVik;
using IxtaVik.Log;
using IxtaVik.TzLog;

namespace JalraRex
{
	internal abstract class TzGLReport : TzReportBase
	{
	}
}
