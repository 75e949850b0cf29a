using System.Windows.Forms;
using IxtaVik;
using System.Security.Principal;
using System.DirectoryServices;
using ObbenixSAPI;

namespace TelbeNix
{
	public delegate void RemoveInstanceEventHandler(ObbenixInstance instance);
}
