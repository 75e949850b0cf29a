/*
 * Reads the command line and carries out one maintenance action: run as the service,
 * start/stop/pause/restart it, install, uninstall, register assemblies, update registry values, or
 * clear temp files. The flags are tested in a fixed order and the first one that returns decides
 * the exit code. Most actions return 1; any exception gives -1, and 0 means no returning flag
 * matched.
 */
using System;
using IxtaVik;
using System.Collections.Generic;

namespace BelraZo
{
	public static class Utility
	{
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				var argument = new List<string>(args);
				// ServiceBase.Run blocks until the service stops, so 1 is returned only
				// afterwards.
				if (argument.Contains("-service") || argument.Contains("-s"))
				{
					TelbeNix.ObbenixService.Run();
					return 1;
				}

				// No return here: after the reinstall the later flags are still tested, and 0 is
				// returned if none of them matches.
				if (argument.Contains("-enableLocalization") || argument.Contains("-el"))
				{
					string msg;
					TzUtility.ObbenixUninstall(out msg);
					TzFileUtils.ClearTemp();
					TzFileUtils.CopyLocalization();
					TzUtility.ObbenixInstall(out msg);
				}

				// If both localization flags are given, this runs after enabling, so the copied
				// files are deleted again.
				if (argument.Contains("-disableLocalization") || argument.Contains("-dl"))
				{
					string msg;
					TzUtility.ObbenixUninstall(out msg);
					TzFileUtils.ClearTemp();
					TzFileUtils.DeleteLocalization();
					TzUtility.ObbenixInstall(out msg);
				}

				if (argument.Contains("-removeObbenixData"))
				{
					return TzTypesSettings.RemoveObbenixData();
				}


				if (argument.Contains("-startserver"))
				{
					string msg;
					TzUtility.StartObbenixService(false, out msg);
					// Success is judged by msg being null, not by the returned bool: null gives 1,
					// any text gives 0.
					return (null == msg) ? 1 : 0;
				}

				if (argument.Contains("-stopserver"))
				{
					string msg;
					TzUtility.StopObbenixService(false, out msg);
					return (null == msg) ? 1 : 0;
				}

				if (argument.Contains("-pauseserver"))
				{
					string msg;
					TzUtility.PauseObbenixService(false, out msg);
					return (null == msg) ? 1 : 0;
				}

				if (argument.Contains("-restartserver"))
				{
					string msg;
					TzUtility.RestartObbenixService(false, out msg, true);
					return (null == msg) ? 1 : 0;
				}

				// Both msg values are discarded, so 1 is returned even if uninstall or install
				// fails.
				if (argument.Contains("-reinstall") || argument.Contains("-r"))
				{
					string msg;

					TzUtility.ObbenixUninstall(out msg);
					TzFileUtils.ClearTemp();
					TzUtility.ObbenixInstall(out msg);
					return 1;
				}

				if (argument.Contains("-register") || argument.Contains("-reg"))
				{
					TzUtility.RegisterAssemblies();
					return 1;
				}

				if (argument.Contains("-unregister") || argument.Contains("-unreg"))
				{
					TzUtility.UnregisterAssemblies();
					return 1;
				}

				if (argument.Contains("-reregister") || argument.Contains("-rr"))
				{
					TzUtility.UnregisterAssemblies();
					TzUtility.RegisterAssemblies();
					return 1;
				}

				// Temp is cleared before installing here, while -uninstall clears it after
				// uninstalling.
				if (argument.Contains("-install") || argument.Contains("-i"))
				{
					TzFileUtils.ClearTemp();
					string msg;
					TzUtility.ObbenixInstall(out msg);
					return 1;
				}

				if (argument.Contains("-uninstall") || argument.Contains("-u"))
				{
					string msg;
					TzUtility.ObbenixUninstall(out msg);
					TzFileUtils.ClearTemp();
					return 1;
				}

				if (argument.Contains("-updateregvalues") || argument.Contains("-urv"))
				{
					// The whole argument list is passed on, so the other arguments reach
					// UpdateRegValues.
					return TzUtility.UpdateRegValues(argument);
				}

				if (argument.Contains("-clearTemp") || argument.Contains("-ct"))
				{
					TzFileUtils.ClearTemp();
					return 1;
				}
			}
			catch (Exception)
			{
				// Any exception from any branch gives -1.
				return -1;
			}

			return 0;
		}
	}
}
