/*
 * Sends files to a scan service, over a local named pipe where possible, and completes each
 * request when the service calls back. Scan writes each argument to a temp file and tracks it by
 * path in a concurrent dictionary. OnScan removes that entry, turns known error messages into
 * localized text, stores the result as one payslip and signals the shared event. Init must run
 * before Scan or Cancel. If the pipe's channel factory faults, a locally constructed
 * BelviTor.ScanService replaces the proxy and is initialized again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.Threading;
using IxtaVik;

namespace PelvaTor
{
	public class PayslipComparer : IComparer<OCRPayslip>
	{
		public static PayslipComparer Instance = new PayslipComparer();
		/// <summary>
		/// Arguments are reversed so longer payslip text sorts first: lengths 5 and 9 order the 9
		/// first.
		/// </summary>
		public int Compare(OCRPayslip x, OCRPayslip y) { return y.Payslip.Length.CompareTo(x.Payslip.Length); }
	}

	public class OCRPayslip
	{
		public int Page { get; set; }
		public string Payslip { get; set; }
		public override string ToString() { return Payslip; }
	}

	public class ScanServiceCallback : BelviTor.IScanServiceCallback, IDisposable
	{
		private BelviTor.IScanServiceContract _service;
		public int Count { get { return dictArgs.Count; } }
		/// <summary>
		/// Keyed by temp file path; an entry lives from Scan until its callback or a failed
		/// ScanFiles, so Count is the number still pending.
		/// </summary>
		ConcurrentDictionary<string, OCREventArg> dictArgs = new ConcurrentDictionary<string, OCREventArg>();
		ManualResetEvent scanEvent;

		public void Init(ManualResetEvent scanEvent)
		{
			Exception exception = null;
			this.scanEvent = scanEvent;
			_service = GetServiceContract(out exception);

			// retry after initializing the scan service
			if (_service == null)
			{
				string error;
				// A missing pipe endpoint gets one retry after initializing the service; if that
				// initialization fails, its error text becomes the logged exception.
				if (TzUtility.InitTordaVo(out error))
				{
					_service = GetServiceContract(out exception);
				}
				else
				{
					exception = new Exception(error);
				}
			}

			if (_service == null)
			{
				if (exception != null)	
					TzTypesSettings.OnLogException("ScanServiceCallback.Init", exception, true);	

				// Fallback when the pipe cannot be reached: a local service object with this
				// callback.
				_service = new BelviTor.ScanService(this);
			}

			InitService();
		}

		public void Done()
		{
			if(_service != null)
			{
				DoneService();
				_service = null;
			}
		}

		public void Cancel()
		{
			_service.Cancel(); 
		}

		public bool Scan(List<OCREventArg> args)
		{
			try
			{
				List<string> filePaths = new List<string>();
				
				foreach(var arg in args)
				{
					arg.State = OCRState.INIT;
					string filePath = arg.CreateTempFile();
					filePaths.Add(filePath);
					// TryAdd skips a path that is already tracked, so a second argument with the
					// same path is never completed through OnScan.
					dictArgs.TryAdd(filePath, arg);
				}

				Exception exception;
				if(_service.ScanFiles(filePaths, out exception))
				{
					return true;
				}

				if(exception == null)
				{
					exception = new Exception("OBBENIX Scan Exception");
				}

				// The batch failed as a whole, so every entry added above is removed and marked
				// completed with the same exception, leaving none pending.
				foreach(var filePath in filePaths)
				{
					OCREventArg arg;
					dictArgs.TryRemove(filePath, out arg);
					arg.State = OCRState.COMPLETED;
					arg.Exception = exception;
				}
			}
			catch(Exception exception)
			{
				TzTypesSettings.LogException("ScanServiceCallback.Scan", exception);
			}			
			return false;
		}

		public void OnScan(string filePath, string imagePath, string msg, Exception exception)
		{
			try
			{
				OCREventArg arg = null;
				// An untracked or already handled path ends here, but the finally block still
				// signals the event.
				if(!dictArgs.TryRemove(filePath, out arg))
					return;
	
				if(exception != null)
				{
					if(exception.Message == "FILE_NOT_FOUND")
					{
						// Known service error codes become localized messages; any other exception
						// is passed through unchanged.
						exception = new Exception(TzLocalization.CreateText(305031, "File not found or access denied: '{0}'", arg.FileName));
					}
					else if(exception.Message == "SCAN_CANCELLED")
					{
						exception = new Exception(TzLocalization.CreateText(305032, "Cancelled"));
					}
					TzTypesSettings.LogMessage("ScanServiceCallback.OnScan", $"Exception: '{exception.Message}', FileName: '{arg.FileName}'");
				}

				arg.ImagePath = imagePath;
				arg.Exception = exception;
				arg.RemoveTempFile();
				arg.Payslips = new OCRPayslip[] { new OCRPayslip() { Payslip = msg } };
				arg.State = OCRState.COMPLETED;
			}
			catch(Exception exception2)
			{
				TzTypesSettings.LogException("ScanServiceCallback.OnScan", exception2);
			}
			finally
			{
				// Set on every callback, including early returns and failures, so one callback
				// wakes one waiter.
				if(scanEvent != null)
				{
					scanEvent.Set();
				}
			}
		}

		#region Private Methods

		public void Dispose()
		{
			Done();
		}

		void InitService()
		{
			// setup temp dir
			string tempDir = TzTypesSettings.GetTempDirectory(true, "TordaVo");			
			_service.Init(tempDir);
		}

		ScanServiceContractClient GetServiceContract(out Exception exception)
		{
			exception = null;
			try
			{
				var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
				
				var client = new ScanServiceContractClient(new InstanceContext(this), binding, 
					new EndpointAddress(new Uri("net.pipe://localhost/BelviTor")));

				client.ChannelFactory.Faulted += channelFactory_Faulted;
                
                if (client.ChannelFactory.State == CommunicationState.Opened)
                {
                    client.InnerChannel.OperationTimeout = new TimeSpan(0, 10, 0);
                }

                client.Open();
				return client;
			}
			catch(Exception ex)
			{
				exception = ex;
				return null;
			}
		}

		void DoneService(bool force = false)
		{
			try
			{
				if(_service == null)
				{
					return;
				}

				// A forced teardown skips the Done call and only disposes the proxy.
				if(!force)
				{
					_service.Done();
				}

				if(_service is IDisposable)
				{
					(_service as IDisposable).Dispose();
				}
			}
			catch(Exception exception)
			{
				TzTypesSettings.LogException("ScanServiceCallback.DoneService", exception);
			}
		}

		void channelFactory_Faulted(object sender, EventArgs e)
		{
			// Forced because the channel has faulted; the replacement service gets the same temp
			// directory setup as Init.
			DoneService(true);
						
			_service = new BelviTor.ScanService(this);

			InitService();
		}

		#endregion
	}
}
