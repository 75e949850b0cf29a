using System;
using System.IO;
using System.ServiceModel;

namespace TelbeNix
{
	/// <summary>
	/// This class implements the connection to the service (named pipe in this case) and all the operations that can be invoke it.
	/// It handles the named pipe proxy creation and disposal as well as exception management, returning descriptive texts in case of failures.
	/// </summary>
	public class WCFClient : IWCFService, IDisposable
	{
		ChannelFactory<IWCFService> pipeFactor;
		IWCFService proxy;
		/// <summary>
		/// Last setup or teardown error, which CheckProxy returns as msg; null means the proxy is
		/// usable.
		/// </summary>
		string errMessage = null;
		bool isFaulted = false;

		/// <summary>
		/// Nothing connects here; the pipe is opened by the first operation call.
		/// </summary>
		public WCFClient()
		{
		}

		private void InitProxy()
		{
			// Reset so a rebuilt proxy starts clean.
			errMessage = null;
			isFaulted = false;
			try
			{
				pipeFactor = new ChannelFactory<IWCFService>(
					new NetNamedPipeBinding(),
					new EndpointAddress(string.Format("net.pipe://localhost/{0}", "ObbenixService")));
				pipeFactor.Faulted += new EventHandler(pipeFactor_Faulted);
				proxy = pipeFactor.CreateChannel();
			}
			catch (Exception ex)
			{
				errMessage = OnException(ex);
			}
		}

		private void DoneProxy()
		{
			if (pipeFactor != null)
			{
				try
				{
					// Closing a faulted communication object throws, so a faulted factory is only
					// dropped.
					if (!isFaulted &&
						pipeFactor.State != CommunicationState.Closed &&
						pipeFactor.State != CommunicationState.Faulted)
					{
						pipeFactor.Close();
					}
				}
				catch (Exception ex)
				{
					errMessage = OnException(ex);
				}
				finally
				{
					// Cleared even if Close throws, so the next CheckProxy builds a new factory.
					pipeFactor = null;
				}
			}
			proxy = null;
		}

		#region IWCFService Members

		private bool CheckProxy(out string msg)
		{
			// A faulted channel cannot be reused, so it is discarded and rebuilt within the same
			// call.
			if (proxy != null &&
				(isFaulted || ((ICommunicationObject)proxy).State == CommunicationState.Faulted))
			{
				DoneProxy();
			}
			if (proxy == null)
			{
				InitProxy();
			}
			else
			{
				// Clears a message left by an earlier call, so a healthy proxy reports success.
				errMessage = null;
			}
			msg = errMessage;
			return (null == msg);
		}

		private string OnException(Exception ex)
		{
			// If the service isn't listening, the flag makes the next call rebuild the factory.
			isFaulted = ex is EndpointNotFoundException;
			if (null != ex.InnerException && ex.InnerException is System.IO.PipeException)
			{
				errMessage = ex.InnerException.Message;
				return errMessage;
			}
			return ex.Message;
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			DoneProxy();
		}

		#endregion

		#region IWCFService Members

		/// <summary>
		/// A failed CheckProxy returns its message without calling the service, and a call
		/// exception becomes msg.
		/// </summary>
		public bool StartObbenixService(out string msg)
		{
			if (!CheckProxy(out msg))
			{
				return false;
			}
			try
			{
				return proxy.StartObbenixService(out msg);
			}
			catch (Exception ex)
			{
				msg = OnException(ex);
				return false;
			}
		}

		public bool StopObbenixService(out string msg)
		{
			if (!CheckProxy(out msg))
			{
				return false;
			}
			try
			{
				return proxy.StopObbenixService(out msg);
			}
			catch (Exception ex)
			{
				msg = OnException(ex);
				return false;
			}
		}

		public bool PauseObbenixService(out string msg)
		{
			if (!CheckProxy(out msg))
			{
				return false;
			}
			try
			{
				return proxy.PauseObbenixService(out msg);
			}
			catch (Exception ex)
			{
				msg = OnException(ex);
				return false;
			}
		}

		public bool RestartObbenixService(out string msg)
		{
			if (!CheckProxy(out msg))
			{
				return false;
			}
			try
			{
				return proxy.RestartObbenixService(out msg);
			}
			catch (Exception ex)
			{
				msg = OnException(ex);
				return false;
			}
		}

		public bool ObbenixInstall(out string msg)
		{
			if (!CheckProxy(out msg))
			{
				return false;
			}
			try
			{
				return proxy.ObbenixInstall(out msg);
			}
			catch (Exception ex)
			{
				msg = OnException(ex);
				return false;
			}
		}

		public bool ObbenixUninstall(out string msg)
		{
			if (!CheckProxy(out msg))
			{
				return false;
			}
			try
			{
				return proxy.ObbenixUninstall(out msg);
			}
			catch (Exception ex)
			{
				msg = OnException(ex);
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Only sets the flag; the cleanup happens in the next CheckProxy.
		/// </summary>
		void pipeFactor_Faulted(object sender, EventArgs e)
		{
			isFaulted = true;
		}
	}
}
