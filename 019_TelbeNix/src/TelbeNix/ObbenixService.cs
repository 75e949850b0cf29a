/*
 * Runs as a Windows service that hosts WCFService over a named pipe. OnStart sets isStarted and
 * starts one background STA thread running Main. Main creates the logger, registers assemblies,
 * then checks once a minute and opens a host whenever none exists. OnStop aborts that thread and
 * closes the host, and a host fault also closes it, so Main reopens it on a later pass. Messages
 * logged before Main creates the logger are queued in logs and written out, oldest first, on the
 * first message logged after that.
 */
using System;
using System.Threading;
using System.ServiceModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Collections.Generic;
using IxtaVik;

namespace TelbeNix
{

	/// <summary>
	/// OBBENIX service is implemented by this class.
	/// We need to create windows service on OBBENIX installation to start application with local system privileges.
	/// </summary>
	public class ObbenixService : ServiceBase
	{
		private NLogger logger;
		ServiceHost host;
		/// <summary>
		/// Keeps Main's loop running; OnStop clears it.
		/// </summary>
		bool isStarted = false;
		/// <summary>
		/// True only between a successful Open and StopHost; host_Faulted reads it.
		/// </summary>
		bool isHosted = false;
		Thread mainThread;
		private System.ComponentModel.IContainer components = null;

		public static void Run()
		{
			ServiceBase.Run(new ObbenixService());
		}

		/// <summary>
		/// Access is guarded by syncLog, because the service thread and the worker thread both log.
		/// </summary>
		List<string> logs = new List<string>();

		object syncLog = new object();

		public ObbenixService()
		{
			InitializeComponent();
			// The logger is still null here, so this entry is only queued.
			LogMessage("", "");
		}

		protected override void OnStart(string[] args)
		{
			LogMessage("OnStart", "");
			// Set before the thread starts, so Main's loop sees true on its first check.
			isStarted = true;
			// A second OnStart while the thread exists does not start another.
			if (mainThread == null)
			{
				LogMessage("OnStart", "CreateThread");
				try
				{
					mainThread = new Thread(Main);
					// Background, so this thread alone does not keep the process alive.
					mainThread.IsBackground = true;
					mainThread.SetApartmentState(ApartmentState.STA);
					mainThread.Start();
				}
				catch (Exception ex)
				{
					LogException("OnStart", ex);
				}
			}
		}

		protected override void OnStop()
		{
			LogMessage("OnStop", "");
			isStarted = false;
			if (mainThread != null)
			{
				LogMessage("OnStop", "AbortMainThread");
				// The abort raises ThreadAbortException inside Main, which leaves its loop.
				mainThread.Abort();
				mainThread = null;
			}
			StopHost();
		}

		private void StartHost()
		{
			LogMessage("StartHost", "");
			// Returns at once if a host already exists, so no second endpoint is opened.
			if (null != host)
			{
				return;
			}
			try
			{
				//target service implementation
				host = new ServiceHost(typeof(WCFService));
				//host endpoint with named pipe protocol
				string address = string.Format("net.pipe://localhost/{0}", "ObbenixService");

				host.AddServiceEndpoint(
						typeof(IWCFService),
						new NetNamedPipeBinding(),
						address);
				host.Faulted += new EventHandler(host_Faulted);
				// Waits up to 30 seconds; isHosted becomes true only if Open returns.
				host.Open(TimeSpan.FromSeconds(30));
				isHosted = true;
				LogMessage("StartHost", "Open");
			}
			catch (Exception ex)
			{
				LogException("StartHost", ex);
				// A null host makes Main try again on its next pass.
				host = null;
			}
			finally
			{
				TzUtils.ClearMemory();
			}
		}

		private void StopHost()
		{
			LogMessage("StopHost", "");
			isHosted = false;
			if (host != null)
			{
				LogMessage("StopHost", "Close");
				try
				{
					host.Close(TimeSpan.FromSeconds(30));
				}
				catch (Exception ex)
				{
					LogException("StopHost", ex);
				}
				finally
				{
					host = null;
				}
			}
		}

		private void Main()
		{
			logger = new NLogger("UtilityService");
			Thread.Sleep(0);

			LogMessage("Main", "");

			LogMessage("Main", "Register API...");
			// Register API on the server side just to be safe with the possible RM removing registration at the commit
			IxtaVik.TzUtility.RegisterAssemblies();
			LogMessage("Main", "Register API...OK");

			// StopHost sets host to null, so a faulted host is reopened within about a minute.
			while (isStarted)
			{
				try
				{
					if (null == host)
					{
						StartHost();
					}

					// Sleeps 60000 ms between checks.
					Thread.Sleep((int)TimeSpan.FromMinutes(1).TotalMilliseconds);
				}
				catch (ThreadAbortException)
				{
					// OnStop's abort ends the loop here.
					break;
				}
				catch (Exception ex)
				{
					LogException("Main", ex);
				}
			}
		}

		#region Logging

		void LogMessage(string source, string message)
		{
			lock (syncLog)
			{
				// Until Main creates the logger, entries are only queued, as tab-separated source
				// and message.
				if (null == logger)
				{
					logs.Add(string.Format("{0}\t{1}", source, message));
					return;
				}
				LogMessageCore(source, message);
			}
		}

		void LogMessageCore(string source, string message)
		{
			// Empties the queue oldest first before writing the new entry.
			while (logs.Count > 0)
			{
				logger.LogInfo(logs[0]);
				logs.RemoveAt(0);
			}

			logger.LogInfo("{0}\t{1}", source, message);
		}

		void LogException(string source, Exception ex)
		{
			// Each new line in the message and stack trace gets a leading tab, so one exception
			// reads as one indented block.
			System.Text.StringBuilder msg = new System.Text.StringBuilder(string.Format("{0}\tEXCEPTION:", Environment.NewLine));
			string exMsg = ex.Message;
			msg.Append(exMsg.Replace(Environment.NewLine, Environment.NewLine + "\t"));
			if (!string.IsNullOrEmpty(ex.StackTrace))
			{
				msg.Append(string.Format("{0}\tSTACKTRACE:{0}\t{1}", Environment.NewLine, ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")));
			}
			LogMessage(source, msg.ToString());
		}
		#endregion

		void host_Faulted(object sender, EventArgs e)
		{
			LogMessage("EVENT", "host.Faulted");
			// StopHost clears isHosted before closing, so a fault reported after that does not
			// start StopHost again.
			if (isHosted)
			{
				StopHost();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceName = "ObbenixService";
		}

		#endregion
	}
}
