/*
 * Hosts the server as a Windows service. OnStart launches a background STA worker that creates a
 * standalone TzServerApp, starts it, auto-starts the flagged instances and runs a message loop on
 * it. Pause and Continue stop and restart the server inside serviceLock, and each of the four
 * control handlers returns at once while that lock is held. This keeps service state changes
 * requested by the app itself from re-entering. OnStop closes the app, stops running instances,
 * waits up to 5 seconds for the worker's stopEvent and then aborts the worker; log lines are
 * buffered until the worker creates the logger.
 */
namespace FenvaVik;

using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TelbeNix;
using JalraRex;
using JalraRex.Utils;
using IxtaVik;

internal class TzServerService : ServiceBase
{
  /// <summary>
  /// False while no app exists yet, so commands that arrive before the worker creates it are
  /// processed.
  /// </summary>
  private bool IsServiceLocked => server != null && server.serviceLock.Locked;

  /// <summary>
  /// Constructor.
  /// </summary>
  internal TzServerService()
  {
    this.ServiceName = "FenvaVik";
    this.CanShutdown = true;
    // Without this, the service control manager would not deliver pause and continue, so OnPause
    // and OnContinue would never run.
    this.CanPauseAndContinue = true;
    this.CanHandleSessionChangeEvent = false;
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      this.LogMessage("ObbenixService.Dispose", "Disposing...");

      if (server != null)
      {
        // Close runs the app's Done; clearing the field keeps a second Dispose from closing it
        // again.
        server.Close();
        server = null;
      }

      this.LogMessage("ObbenixService.Dispose", "Disposing OK");
    }

    base.Dispose(disposing);
  }

  /// <summary>
  /// Called when the service starts.
  /// </summary>
  protected override void OnStart(string[] args)
  {
    if (this.IsServiceLocked)
    {
      return;
    }

    this.LogMessage("ObbenixService.OnStart", "");

    // Only one worker runs at a time; the worker clears serviceThread when it exits, so a later
    // start creates a new one.
    if (serviceThread == null)
    {
      // Reset so that a worker that ends on its own stops the service from its finally block.
      isStopProcessing = false;
      serviceThread = new Thread(this.ServiceWorkerMethod);
      serviceThread.IsBackground = true;
      // STA is required for the WinForms components and the message loop the worker runs.
      serviceThread.SetApartmentState(ApartmentState.STA);
      serviceThread.Start();
    }

    if (serviceThread != null)
    {
      this.LogMessage("ObbenixService.OnStart", "Obbenix service thread state = " + serviceThread.ThreadState);
    }
  }

  /// <summary>
  /// Called when the service stops.
  /// </summary>
  protected override void OnStop()
  {
    if (this.IsServiceLocked)
    {
      return;
    }

    this.LogMessage("ObbenixService.OnStop", "");
    // Asks the control manager for 10 more seconds, covering the 5-second wait below plus the
    // instance shutdowns.
    this.RequestAdditionalTime(10000);

    if ((serviceThread != null) && (serviceThread.IsAlive))
    {
      this.LogMessage("ObbenixService.OnStop", "Stopping the Obbenix service");
      // Set before closing the app, so the worker's finally block does not call Stop again.
      isStopProcessing = true;

      if (server != null)
      {
        server.Close();
      }

      // Stops every running named instance, whether or not it was auto-started.
      foreach (var instance in ObbenixInstanceHelper.GetInstances())
      {
        if (instance.IsInstance && instance.IsRunning && !string.IsNullOrEmpty(instance.Name))
        {
          ObbenixInstanceHelper.StopInstance(instance.Name, out _);
        }
      }

      if (stopEvent != null)
      {
        // Signalled by the worker's finally block. stopEvent is still null if the worker never got
        // far enough to create it, and then there is no wait.
        stopEvent.WaitOne(5000, true);
      }

      if ((serviceThread != null) && (serviceThread.IsAlive))
      {
        // Used only if the worker is still alive after the wait.
        serviceThread.Abort();
      }
    }

    if (serviceThread != null)
    {
      this.LogMessage("ObbenixService.OnStop", "Obbenix service thread state = " + serviceThread.ThreadState);
    }

    this.ExitCode = 0;
  }

  /// <summary>
  /// When implemented in a derived class, executes when the Pause command is sent to the service by the Service Control Manager (SCM).
  /// </summary>
  protected override void OnPause()
  {
    if (this.IsServiceLocked)
    {
      return;
    }

    this.LogMessage("ObbenixService.OnPause", "");

    if (server != null)
    {
      this.LogMessage("ObbenixService.OnPause", "Pausing the Obbenix service");
      // Holding the lock makes the app's Stoped handler skip pausing the service, which the
      // control manager is already doing.
      server.serviceLock.Lock();
      server.Stop();
      server.serviceLock.Unlock();
    }
  }

  /// <summary>
  /// When implemented in a derived class, OnContinue runs when the Continue command is sent to the service by the Service Control Manager (SCM). Specify actions to take when a service resumes normal functioning after being paused.
  /// </summary>
  protected override void OnContinue()
  {
    if (this.IsServiceLocked)
    {
      return;
    }

    this.LogMessage("ObbenixService.OnContinue", "");

    if (server != null)
    {
      this.LogMessage("ObbenixService.OnContinue", "Resuming the Obbenix service");
      // Holding the lock makes the app's Started handler skip its own Continue call on the
      // service.
      server.serviceLock.Lock();
      server.Start(false);
      server.serviceLock.Unlock();
    }
  }

  /// <summary>
  /// Service thread worker.
  /// </summary>
  private void ServiceWorkerMethod()
  {
    try
    {
      this.LogMessage("ObbenixService.WorkerThread", TzTypesSettings.FullProductVersion + "\tTypes Version: " + TzUtils.GetFileVersion());

      var log = new NLogger("ServerService");
      Thread.Sleep(0);
      // Once set, the next LogMessage call flushes everything buffered so far.
      logger = log;

      this.LogMessage("ObbenixService.WorkerThread", "Starting the service worker thread");

      // Set before the app is created, so its event handlers mirror server state to the Windows
      // service.
      TzTypesSettings.IsServerServiceMode = true;
      if (stopEvent == null)
      {
        stopEvent = new AutoResetEvent(false);
      }

      TzLocalization.Load(TzTypesSettings.Language);
      server = new TzServerApp(false);
      server.Start(false);

      foreach (var instance in ObbenixInstanceHelper.GetInstances())
      {
        if (instance.IsInstance && instance.AutoStart && !string.IsNullOrEmpty(instance.Name))
        {
          ObbenixInstanceHelper.StartInstance(instance.Name, out _);
        }
      }

      TzUtils.ClearMemory();

      // Blocks until the context exits through Close or ExitThread, keeping the worker and the
      // server alive.
      Application.Run(server);
    }
    catch (ThreadAbortException)
    {
      // Resetting stops the rethrow, so an abort from OnStop is logged as a normal exit.
      Thread.ResetAbort();
      this.LogMessage("ObbenixService.WorkerThread", "Thread abort signaled.");
    }
    catch (Exception exception)
    {
      this.LogException("ServiceWorkerMethod", exception);
      TzServer.LogException("ServiceWorkerMethod", exception);
    }
    finally
    {
      this.LogMessage("ObbenixService.WorkerThread", "Exiting the service worker thread...");
      // Cleared so that a later OnStart creates a fresh worker and app.
      server = null;
      serviceThread = null;

      if (stopEvent != null)
      {
        stopEvent.Set();
      }

      // The worker ended without OnStop, through a failure or the app exiting, so the service
      // stops itself.
      if (!isStopProcessing)
      {
        this.Stop();
      }

      this.LogMessage("ObbenixService.WorkerThread", "Exit");
    }
  }

  private AutoResetEvent? stopEvent;
  private TzServerApp? server;
  private Thread? serviceThread;
  private bool isStopProcessing;
  private NLogger? logger;
  private List<string> logs = new ();
  private object syncLog = new ();

  /// <summary>
  /// Runs under syncLog. Before the logger exists, messages are queued as
  /// "source&lt;TAB&gt;message"; after that, the queue is flushed first so the original order is
  /// kept.
  /// </summary>
  private void LogMessage(string source, string message)
  {
    lock (syncLog)
    {
      if (logger == null)
      {
        logs.Add($"{source}\t{message}");
        return;
      }

      LogMessageCore(source, message);
    }
  }

  private void LogMessageCore(string source, string message)
  {
    while (logs.Count > 0)
    {
#pragma warning disable CS8604 // Possible null reference.
      logger.LogInfo(logs[0]);
#pragma warning restore CS8604 // Possible null reference.
      logs.RemoveAt(0);
    }

    //  important! do not change this! (3 values)
#pragma warning disable CS8604 // Possible null reference.
    logger.LogInfo("{0}\t{1}", source, message);
#pragma warning restore CS8604 // Possible null reference.
  }

  /// <summary>
  /// Puts the message and any stack trace on their own lines and indents each continuation line
  /// with a tab, then logs the result through LogMessage.
  /// </summary>
  private void LogException(string source, Exception ex)
  {
    StringBuilder info = new StringBuilder(string.Format("{0}\tEXCEPTION:", Environment.NewLine));

    string sException = ex.Message;
    info.Append(sException.Replace(Environment.NewLine, Environment.NewLine + "\t"));

    if (!string.IsNullOrEmpty(ex.StackTrace))
    {
      info.Append(string.Format("{0}\tSTACKTRACE:{0}\t{1}", Environment.NewLine, ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")));
    }

    this.LogMessage(source, info.ToString());
  }
}
