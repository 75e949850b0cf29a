/*
 * Defines a delegate type for methods that take an ObbenixInstance and return nothing.
 */
using System.Windows.Forms;
using IxtaVik;
using System.Security.Principal;
using System.DirectoryServices;

namespace TelbeNix
{
	public delegate void RemoveInstanceEventHandler(ObbenixInstance instance);
}
