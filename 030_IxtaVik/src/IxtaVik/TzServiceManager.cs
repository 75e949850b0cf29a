/*
 * Starts and stops Windows services through ServiceController, finding a service by name
 * regardless of case. The name-based overloads discard any error text. The ServiceController
 * overloads return the error text in msg and return true once the wanted state is reached within
 * 30 seconds.
 */
namespace IxtaVik
{
	using System;
	using System.ServiceProcess;

	public static class TzServiceManager
	{
		public static bool StartService( string serviceName )
		{
			string msg = string.Empty;
			return StartService( FindService( serviceName ), ref msg );
		}

		public static bool StopService( string serviceName )
		{
			string msg = string.Empty;
			return StopService( FindService( serviceName ), ref msg );
		}

		/// <summary>
		/// A stopped service is started, a paused one is continued, and any other state is only
		/// waited on, so a service that is already running returns true. A wait longer than 30
		/// seconds throws, which ends in false with the message in msg. A null controller returns
		/// false and leaves msg unchanged.
		/// </summary>
		public static bool StartService( ServiceController sc, ref string msg )
		{
			try
			{
				if( sc != null )
				{
					if( sc.Status == ServiceControllerStatus.Stopped )
					{
						sc.Start();
						sc.WaitForStatus( ServiceControllerStatus.Running, TimeSpan.FromSeconds( 30 ) );
						return true;
					}
					else
					{
						if( sc.Status == ServiceControllerStatus.Paused )
							sc.Continue();
						sc.WaitForStatus( ServiceControllerStatus.Running, TimeSpan.FromSeconds( 30 ) );
						return true;
					}
				}
			}
			catch( Exception ex )
			{
				msg = ex.Message;
			}
			return false;
		}

		/// <summary>
		/// Returns false without acting when sc is null or the service is already stopped, so false
		/// alone does not mean failure.
		/// </summary>
		public static bool StopService( ServiceController sc, ref string msg )
		{
			try
			{
				if( sc != null && sc.Status != ServiceControllerStatus.Stopped )
				{
					sc.Stop();
					sc.WaitForStatus( ServiceControllerStatus.Stopped, TimeSpan.FromSeconds( 30 ) );
					return true;
				}
			}
			catch( Exception ex )
			{
				msg = ex.Message;
			}
			return false;
		}

		/// <summary>
		/// Compares against ServiceName, not the display name, and returns null when nothing
		/// matches.
		/// </summary>
		public static ServiceController FindService( string serviceName )
		{
			foreach( ServiceController sc in ServiceController.GetServices() )
			{
				if( serviceName.ToUpper() == sc.ServiceName.ToUpper() )
					return sc;
			}
			return null;
		}
	}
}
