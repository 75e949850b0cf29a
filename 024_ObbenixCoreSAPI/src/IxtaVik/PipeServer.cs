/*
 * Runs a named-pipe listener on one background task that serves one client at a time. Each
 * connection sends one line and gets the OK reply before the line is looked at. The line then
 * either triggers exit handling or goes to ProcessData, which subclasses override. Stop cancels
 * the token that ends a pending wait.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace IxtaVik
{
	public class PipeServer
	{
		public event NullEventHandler OnExit;

		public PipeServer(Action exitHandler = null)
		{
			_pipeName = "ObbenixPipe" + Process.GetCurrentProcess().Id.ToString();
			_exitHandler = exitHandler;
			_cts = new CancellationTokenSource();
		}

		public void Listen()
		{
			// Stop leaves _task set, so a stopped server cannot listen again.
			if (_task != null)
			{
				throw new Exception("Pipe server allready listen");
			}
			_task = Task.Run(PipeListen, _cts.Token);
		}

		public void Stop()
		{
			if (_task != null)
			{
				_cts.Cancel();
			}
		}

		void PipeListen()
		{
			if (_cts.IsCancellationRequested)
			{
				return;
			}
			while (!_cts.IsCancellationRequested)
			{
				using (var server = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
				{
					try
					{
						// Cancellation surfaces from Wait as an AggregateException; only then does
						// the loop end, and other failures leave the task.
						server.WaitForConnectionAsync(_cts.Token).Wait();
					}
					catch (AggregateException) when (_cts.IsCancellationRequested)
					{
						break;
					}
					var reader = new StreamReader(server);
					var writer = new StreamWriter(server);
					var input = reader.ReadLine();
					writer.Write(TzCommandError.OK);
					writer.Flush();
					if (input == Msg.TM_EXIT.ToString())
					{
						// Exit goes to OnExit if subscribed, else to the constructor handler, else
						// ends the process; the loop stops afterwards.
						if (OnExit != null)
						{
							OnExit();
						}
						else if (_exitHandler != null)
						{
							_exitHandler();
						}
						else
						{
							Environment.Exit(0);
						}
						break;
					}
					ProcessData(input, writer);
				}
			}
		}

		protected virtual void ProcessData(string data, StreamWriter writer)
		{
		}

		Task _task;
		string _pipeName;
		CancellationTokenSource _cts;
		Action _exitHandler;
	}

	/// <summary>
	/// Meldungen über die Pipe "ObbenixPipe" + Prozess-Id (als Text gesendet)
	/// </summary>
	public enum Msg
	{
		TM_EXIT,
		// Anfragen an den REST-Server (028 App): läuft er, ist er gestartet
		MSG_ISRUNNING_RQ,
		MSG_GETSTATUS_RQ,
		// Name in 028 App: Aufforderung zum Beenden
		MSG_EXIT_RQ = TM_EXIT
	}
}
