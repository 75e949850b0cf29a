/*
 * Wraps a TzServer in a WinForms application context that owns the server's lifetime. The
 * constructor builds the server. Unless it runs as an internal server, it also takes a named mutex
 * and subscribes to the server's lifecycle events. In an interactive session it adds a tray icon
 * with a start/cancel/stop/window/settings/exit menu and the main form. Server events drive the
 * tray state on the menu's UI thread, and in service mode they also move the Windows service
 * between running, paused and stopped. serviceLock is shared with TzServerService, and teardown
 * runs through Done from ExitThreadCore, Dispose or the main form closing.
 */
namespace FenvaVik;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using PelriDor;
using JalraRex;
using JalraRex.Utils;
using IxtaVik;

/// <summary>
/// Fenvavik application context.
/// </summary>
public class TzServerApp : ApplicationContext
{
  /// <summary>
  /// Application context constructor.
  /// </summary>
  /// <param name="isInternal">Use as internal server</param>
  public TzServerApp(bool isInternal = false)
  {
    // Must be set before Init, because Init branches on it to choose internal or standalone setup.
    this.isInternal = isInternal;
    this.Init();
  }

  /// <summary>
  /// The server service event locker.
  /// </summary>
  public TzEventLocker serviceLock { get; private set; } = new (true);

  /// <summary>
  /// Created already owned by the constructing thread, only for non-internal instances, and closed
  /// in Done.
  /// </summary>
  private Mutex? serverMutex;
  /// <summary>
  /// Init clears this for internal instances so that their exit does not end the application's
  /// message loop.
  /// </summary>
  private bool isExitMainThread = true;
  private NotifyIcon? serverIcon;
  private TzContextMenuStrip? serverMenu;
  private TzFormMain? formMain;
  /// <summary>
  /// Read once at construction. It is false for a process without an interactive desktop, such as a
  /// Windows service, so no tray icon, menu or main form is built and all UI updates are skipped.
  /// </summary>
  private readonly bool withGUI = Environment.UserInteractive;
  private TzServer? _server;

  private TzMenuItem? mi_StartServer;
  private TzMenuItem? mi_StopServer;
  private TzMenuItem? mi_ShowWindow;
  private TzMenuItem? mi_Exit;
  private TzMenuItem? mi_Settings;
  private TzMenuItem? mi_CancelStarting;

  private ToolStripSeparator? mi_Separator1;
  private ToolStripSeparator? mi_Separator2;

  private readonly bool isInternal;

  /// <summary>
  /// Starts the server.
  /// </summary>
  /// <param name="onlyNetwork">Start network without extra services</param>
  public void Start(bool onlyNetwork = false)
  {
    // onlyNetwork starts only the network side through StartNetwork instead of the full server
    // start.
    if (onlyNetwork)
    {
      // _server is null after Done, so Start and Stop may only be called between construction and
      // teardown.
      _server!.StartNetwork();
      return;
    }

    _server!.Start();
  }

  /// <summary>
  /// Stops the server.
  /// </summary>
  public void Stop()
  {
    _server!.Stop();
  }

  /// <summary>
  /// Displays the server settings dialog.
  /// </summary>
  /// <returns>Status: 0 - dialog canceled, 1 - OK, 2 - aborted, 3 - exception on dialog call</returns>
  public int SetSettings()
  {
    // Builds a temporary internal network client with a SQL helper to back the dialog; both are
    // disposed when the method returns.
    try
    {
      using INetClient tzClient = _server!.CreateNetClient()!;
      (tzClient as TzNetClient)!.IsInternal = true;
      (tzClient as TzNetClient)!.CreateSqlHelper();

      // The cast requires the client created by the server to implement the dialog's query
      // interface.
      using var dialog = new TzFormServerSettings((IObbenixInstanceQueryManager)tzClient);
      var dr = dialog.ShowDialog();
      if (dr != DialogResult.OK)
      {
        return 0;
      }

      // Internal instances save the settings without being offered a restart.
      if (!isInternal)
      {
        // A restart prompt appears only when the dialog reports changes and the server is
        // currently running.
        if (dialog.IsChanged && _server!.IsRunning)
        {
          dr = MessageBox.Show(
            TzLocalization.CreateToolTipText(261607, "FenvaVik should be restarted to take effect.{x}Would you like to restart FenvaVik now?"),
            TzLocalization.CreateText(261607, "Apply Settings"),
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Question);

          if (dr == DialogResult.OK)
          {
            _server.Restart();
          }
        }
      }

      return 1;
    }
    catch (ThreadAbortException)
    {
      // Without ResetAbort the abort would be rethrown at the end of this catch block; resetting
      // it lets the method return 2 normally.
      Thread.ResetAbort();
      return 2;
    }
    catch (Exception ex)
    {
      // Other failures are logged and reported as 3 instead of propagating, so a tray Settings
      // click cannot throw.
      TzServer.LogException("TzServer.SetSettings", ex, false);
      return 3;
    }
  }

  /// <summary>
  /// Server tooltip.
  /// </summary>
  /// <param name="title">Tooltip title</param>
  /// <param name="message">Tooltip message</param>
  /// <param name="forceMessageBox">Force to show message box</param>
  /// <param name="timeout">Timeout before tooltip is hidden</param>
  /// <param name="isInfo">True if this is info message</param>
  public void ShowToolTip(string title, string message, bool forceMessageBox = false, int timeout = 1000, bool isInfo = true)
  {
    // With a tray icon the message always goes to a balloon. Without one it is shown only when
    // forceMessageBox is set; otherwise it is dropped.
    if (serverIcon != null)
    {
      serverIcon.ShowBalloonTip(timeout, title, message, isInfo ? ToolTipIcon.Info : ToolTipIcon.Warning);
      return;
    }

    if (forceMessageBox)
    {
      MessageBox.Show(message, title, MessageBoxButtons.OK, isInfo ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
    }
  }

  /// <summary>
  /// Close server application.
  /// </summary>
  public void Close()
  {
    // ExitThread calls ExitThreadCore, which runs Done before the base class ends the message
    // loop.
    this.ExitThread();
  }

  private void Init()
  {
    // An internal instance never exits the main thread on the server's Exited event and keeps
    // serviceLock held, so service control commands are ignored.
    if (isInternal)
    {
      isExitMainThread = false;
      this.serviceLock.Lock();
    }

    _server = new TzServer(isInternal);

    if (!isInternal)
    {
      serverMutex = new Mutex(true, TzTypesSettings.ServerMutexName);
      // Each subscription here is removed in Done; any event added here must also be removed
      // there.
      _server.Started += this._server_Started;
      _server.Stoped += this._server_Stoped;
      _server.StartCanceled += this._server_StartCanceled;
      _server.TryToStart += this._server_TryToStart;
      _server.Exited += this._server_Exited;
      _server.CommandProcessing += _server_CommandProcessing;
      _server.ListenErrorHandled += _server_ListenErrorHandled;
      _server.InitErrorHandled += _server_InitErrorHandled;
      _server.BeforeStartCancel += _server_BeforeStartCancel;
      _server.AfterStartCancel += _server_AfterStartCancel;

      // Headless standalone instances still get the server events, and their handlers skip the UI
      // work through withGUI.
      if (withGUI)
      {
        this.serverIcon = new NotifyIcon();
        this.serverMenu = new TzContextMenuStrip();
        this.mi_StartServer = new TzMenuItem();
        this.mi_CancelStarting = new TzMenuItem();
        this.mi_StopServer = new TzMenuItem();
        this.mi_ShowWindow = new TzMenuItem();
        this.mi_Separator1 = new ToolStripSeparator();
        this.mi_Settings = new TzMenuItem();
        this.mi_Separator2 = new ToolStripSeparator();
        this.mi_Exit = new TzMenuItem();
        // Paired with ResumeLayout(false) below, so adding and sizing the items does not relayout
        // the menu after each change.
        this.serverMenu.SuspendLayout();

        this.mi_StartServer.TextID = 261501;
        this.mi_StopServer.TextID = 261502;
        this.mi_ShowWindow.TextID = 261503;
        this.mi_Settings.TextID = 261504;
        this.mi_Exit.TextID = 261505;
        this.mi_CancelStarting.TextID = 261606;

        this.serverIcon.Icon = Properties.Resources.serverStop;
        // The initial state matches a stopped server: Start enabled, Stop disabled and Cancel
        // Starting hidden.
        this.mi_StartServer!.Enabled = true;
        this.mi_StopServer!.Enabled = false;

        this.serverIcon.ContextMenuStrip = this.serverMenu;
        this.serverIcon.Icon = Properties.Resources.serverStop;
        this.serverIcon.Text = "Obbenix Application Server";
        this.serverIcon.Visible = true;
        this.serverIcon.DoubleClick += this.serverIcon_DoubleClick;

        // serverMenu
        this.serverMenu.Items.AddRange(new ToolStripItem[] { this.mi_StartServer, this.mi_CancelStarting, this.mi_StopServer, this.mi_ShowWindow, this.mi_Separator1, this.mi_Settings, this.mi_Separator2, this.mi_Exit });
        this.serverMenu.Name = "serverMenu";
        this.serverMenu.Size = new System.Drawing.Size(159, 148);

        // mi_StartServer
        this.mi_StartServer.Name = "mi_StartServer";
        this.mi_StartServer.Size = new System.Drawing.Size(158, 22);
        this.mi_StartServer.Text = "Start Server";
        this.mi_StartServer.Click += this.mi_StartServer_Click;

        // mi_CancelStarting
        this.mi_CancelStarting.Name = "mi_CancelStarting";
        this.mi_CancelStarting.Size = new System.Drawing.Size(158, 22);
        this.mi_CancelStarting.Text = "Cancel Starting";
        // Cancel Starting is shown only between TryToStart and Started, StartCanceled or Stoped.
        this.mi_CancelStarting.Visible = false;
        this.mi_CancelStarting.Click += this.mi_CancelStarting_Click;

        // mi_StopServer
        this.mi_StopServer.Name = "mi_StopServer";
        this.mi_StopServer.Size = new System.Drawing.Size(158, 22);
        this.mi_StopServer.Text = "Stop Server";
        this.mi_StopServer.Click += this.mi_StopServer_Click;

        // mi_ShowWindow
        this.mi_ShowWindow.Name = "mi_ShowWindow";
        this.mi_ShowWindow.Size = new System.Drawing.Size(158, 22);
        this.mi_ShowWindow.Text = "Show Window";
        this.mi_ShowWindow.Click += this.mi_ShowWindow_Click;

        // mi_Separator1
        this.mi_Separator1.Name = "mi_Separator1";
        this.mi_Separator1.Size = new System.Drawing.Size(155, 6);

        // mi_Settings
        this.mi_Settings.Name = "mi_Settings";
        this.mi_Settings.Size = new System.Drawing.Size(158, 22);
        this.mi_Settings.Text = "Settings";
        this.mi_Settings.Click += this.mi_Settings_Click;

        // mi_Separator2
        this.mi_Separator2.Name = "mi_Separator2";
        this.mi_Separator2.Size = new System.Drawing.Size(155, 6);

        // mi_Exit
        this.mi_Exit.Name = "mi_Exit";
        this.mi_Exit.Size = new System.Drawing.Size(158, 22);
        this.mi_Exit.Text = "Exit";
        this.mi_Exit.Click += this.mi_Exit_Click;

        this.serverMenu.ResumeLayout(false);

        // Replaces the fixed tooltip text with the localized name plus the current alias, so
        // server settings must already be readable here.
        this.SetIconName();

        // Closing this form runs Done, which disposes the server.
        this.formMain = new TzFormMain(_server!);
        if (this.formMain != null)
        {
          this.formMain.Closed += this.FormMain_Closed;
        }
      }
    }
  }

  /// <summary>
  /// Locks serviceLock first and never unlocks it, so service commands are ignored from then on. It
  /// then unsubscribes the events, disposes the form on its UI thread, disposes the server and
  /// closes the mutex. It can run more than once (form close, ExitThreadCore, Dispose); later calls
  /// find _server null and only take the lock again.
  /// </summary>
  private void Done()
  {
    this.serviceLock.Lock();

    if (_server != null)
    {
      if (!isInternal)
      {
        _server.Started -= this._server_Started;
        _server.Stoped -= this._server_Stoped;
        _server.StartCanceled -= this._server_StartCanceled;
        _server.TryToStart -= this._server_TryToStart;
        _server.Exited -= this._server_Exited;
        _server.CommandProcessing -= _server_CommandProcessing;
        _server.ListenErrorHandled -= _server_ListenErrorHandled;
        _server.InitErrorHandled -= _server_InitErrorHandled;
        _server.BeforeStartCancel -= _server_BeforeStartCancel;
        _server.AfterStartCancel -= _server_AfterStartCancel;

        if (withGUI && formMain != null)
        {
          // Done can run off the UI thread, for example from the service's OnStop calling Close,
          // so the form is disposed through Invoke in that case.
          if (this.formMain.InvokeRequired)
          {
            this.formMain.Invoke(new NullEventHandler(this.DoneFormMain));
          }
          else
          {
            this.DoneFormMain();
          }
        }
      }

      // Unsubscribing first keeps events raised during disposal from reaching handlers that touch
      // UI being torn down.
      _server.Dispose();
      _server = null;

      if (!isInternal)
      {
        if (serverMutex != null)
        {
          serverMutex.Close();
          serverMutex = null;
        }
      }
    }
  }

  private void DoneFormMain()
  {
    if (formMain != null)
    {
      formMain.Dispose();
      formMain = null;
    }
  }

  /// <summary>
  /// Dereferences serverIcon, so it may only be called when the tray icon exists.
  /// </summary>
  private void SetIconName()
  {
    serverIcon!.Text = TzLocalization.CreateText(510152, "FenvaVik - {0}", TzServer.Settings.Current.AliasName);
  }

  /// <summary>
  /// Done runs before the base call so the server is shut down before the message loop ends.
  /// </summary>
  protected override void ExitThreadCore()
  {
    this.Done();
    base.ExitThreadCore();
  }

  /// <summary>
  /// Teardown runs only on explicit disposal, not from finalization.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      this.Done();
    }

    base.Dispose(disposing);
  }

  private void FormMain_Closed(object? sender, EventArgs e)
  {
    this.Done();
  }

  private void mi_StartServer_Click(object? sender, EventArgs e)
  {
    _server?.Start();
  }

  private void mi_CancelStarting_Click(object? sender, EventArgs e)
  {
    _server?.CancelStart(false);
  }

  private void mi_StopServer_Click(object? sender, EventArgs e)
  {
    _server?.Stop();
  }

  private void mi_ShowWindow_Click(object? sender, EventArgs e)
  {
    formMain?.ShowForm();
  }

  private void mi_Settings_Click(object? sender, EventArgs e)
  {
    this.SetSettings();
  }

  /// <summary>
  /// Application.Exit is called only when TzTypesSettings.IsExitProgram() returns true.
  /// </summary>
  private void mi_Exit_Click(object? sender, EventArgs e)
  {
    if (TzTypesSettings.IsExitProgram())
    {
      Application.Exit();
    }
  }

  private void serverIcon_DoubleClick(object? sender, EventArgs e)
  {
    formMain?.ShowForm();
  }

  /// <summary>
  /// In service mode this resumes a paused Windows service, so the service state follows a start
  /// made from the tray. The lock is held during Continue, so OnContinue returns early instead of
  /// starting the server again. If Started fires while OnContinue itself holds the lock, Unlocked
  /// is false and this block is skipped.
  /// </summary>
  private void _server_Started()
  {
    // startServiceMode
    if (TzTypesSettings.IsServerServiceMode && this.serviceLock.Unlocked)
    {
      try
      {
        this.serviceLock.Lock();

        var service = TzServiceManager.FindService("FenvaVik");
        if (service != null)
        {
          if (service.Status == System.ServiceProcess.ServiceControllerStatus.Paused)
          {
            service.Continue();
            // Blocks with no timeout until the service reports Running.
            service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running);
          }
        }
      }
      finally
      {
        this.serviceLock.Unlock();
      }
    }

    if (withGUI && !isInternal)
    {
      var run = new NullEventHandler(() =>
      {
        this.mi_StartServer!.Enabled = false;
        this.mi_StopServer!.Enabled = true;
        this.mi_CancelStarting!.Visible = false;
        this.serverIcon!.Icon = Properties.Resources.serverRun;
      });

      // Server events may arrive on a worker thread, so the tray update is marshalled to the
      // thread that owns the menu.
      if (serverMenu != null && serverMenu.InvokeRequired)
      {
        this.serverMenu.Invoke(new NullEventHandler(run.Invoke));
      }
      else
      {
        run();
      }
    }
  }

  /// <summary>
  /// A stopped server is mirrored as a paused service, not a stopped one; only Exited stops the
  /// service.
  /// </summary>
  private void _server_Stoped()
  {
    // stopServiceMode
    if (TzTypesSettings.IsServerServiceMode && this.serviceLock.Unlocked)
    {
      try
      {
        this.serviceLock.Lock();

        var service = TzServiceManager.FindService("FenvaVik");
        if (service != null)
        {
          if (service.Status != System.ServiceProcess.ServiceControllerStatus.Paused)
          {
            service.Pause();
            service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Paused);
          }
        }
      }
      finally
      {
        this.serviceLock.Unlock();
      }
    }

    if (withGUI && !isInternal)
    {
      var stop = new NullEventHandler(() =>
      {
        this.mi_StartServer!.Enabled = true;
        this.mi_StopServer!.Enabled = false;
        this.mi_CancelStarting!.Visible = false;

        if (serverIcon != null)
        {
          this.serverIcon.Icon = Properties.Resources.serverStop;
        }
      });

      if (serverMenu != null && serverMenu.InvokeRequired)
      {
        this.serverMenu.Invoke(new NullEventHandler(stop));
      }
      else
      {
        stop();
      }
    }
  }

  /// <summary>
  /// Pauses the service only if it is Running, which differs from Stoped, which pauses from any
  /// state except Paused. When Before/AfterStartCancel bracket the cancel with the lock, this block
  /// is skipped.
  /// </summary>
  private void _server_StartCanceled()
  {
    // cancelInitServiceMode
    if (TzTypesSettings.IsServerServiceMode && this.serviceLock.Unlocked)
    {
      try
      {
        this.serviceLock.Lock();

        var service = TzServiceManager.FindService("FenvaVik");
        if (service != null)
        {
          if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running)
          {
            service.Pause();
            service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Paused);
          }
        }
      }
      finally
      {
        this.serviceLock.Unlock();
      }
    }

    if (withGUI && !isInternal)
    {
      var stop = new NullEventHandler(() =>
      {
        this.mi_StartServer!.Enabled = true;
        this.mi_StopServer!.Enabled = false;
        this.mi_CancelStarting!.Visible = false;

        if (serverIcon != null)
        {
          this.serverIcon.Icon = Properties.Resources.serverStop;
        }
      });

      if (serverMenu != null && serverMenu.InvokeRequired)
      {
        this.serverMenu.Invoke(new NullEventHandler(stop));
      }
      else
      {
        stop();
      }
    }
  }

  /// <summary>
  /// This is the in-between state: Start and Stop are both disabled until Started, Stoped or
  /// StartCanceled, and only Cancel Starting is offered.
  /// </summary>
  private void _server_TryToStart()
  {
    if (withGUI && !isInternal)
    {
      var tryToStart = new NullEventHandler(() =>
      {
        this.mi_StartServer!.Enabled = false;
        this.mi_StopServer!.Enabled = false;
        this.mi_CancelStarting!.Visible = true;

        if (serverIcon != null)
        {
          // The tooltip name is refreshed on each start attempt so it shows the current alias.
          this.SetIconName();
          this.serverIcon.Icon = Properties.Resources.serverTryToRun;
        }
      });

      if (serverMenu != null && serverMenu.InvokeRequired)
      {
        this.serverMenu.Invoke(new NullEventHandler(tryToStart));
      }
      else
      {
        tryToStart();
      }
    }
  }

  /// <summary>
  /// The server's exit fully stops the Windows service, waiting with no timeout. In the GUI it
  /// removes the tray icon and ends the application's message loop.
  /// </summary>
  private void _server_Exited()
  {
    // stopServiceMode
    if (TzTypesSettings.IsServerServiceMode && this.serviceLock.Unlocked)
    {
      try
      {
        this.serviceLock.Lock();

        var service = TzServiceManager.FindService("FenvaVik");
        if (service != null)
        {
          if (service.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
          {
            service.Stop();
            service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped);
          }
        }
      }
      finally
      {
        this.serviceLock.Unlock();
      }
    }

    if (withGUI && !isInternal)
    {
      var exit = new NullEventHandler(() =>
      {
        if (serverIcon != null)
        {
          this.serverIcon.Icon = null;
          this.serverIcon.Dispose();
          this.serverIcon = null;
        }

        if (isExitMainThread)
        {
          Application.Exit();
        }
      });

      if (serverMenu != null && serverMenu.InvokeRequired)
      {
        this.serverMenu.Invoke(new NullEventHandler(exit.Invoke));
      }
      else
      {
        exit();
      }
    }
  }

  /// <summary>
  /// formMain is null when headless, and the disposed check covers a form that closed before Done
  /// detached this handler.
  /// </summary>
  private void _server_CommandProcessing(List<CmdInfo> listCommands)
  {
    if (formMain != null && !formMain.IsDisposed)
    {
      formMain.CommandProcessing(listCommands);
    }
  }

  /// <summary>
  /// Shown as a warning balloon; because forceMessageBox is false, nothing is shown when there is
  /// no tray icon.
  /// </summary>
  private void _server_ListenErrorHandled(Exception exception)
  {
    if (withGUI)
    {
      this.ShowToolTip(
        TzLocalization.CreateText(510002, "Starting FenvaVik"),
        TzLocalization.CreateText(510007, "Network Connection Problem: ") + Environment.NewLine + exception.Message, false, 1000, false);
    }
  }

  private void _server_InitErrorHandled(string message)
  {
    if (withGUI)
    {
      this.ShowToolTip(
        TzLocalization.CreateText(261615, "Init Server Instance"),
        message, false, 1000, false);
    }
  }

  /// <summary>
  /// Together with AfterStartCancel, this brackets a start cancel with serviceLock when the server
  /// asks. The StartCanceled handler then sees the lock and leaves the Windows service state alone.
  /// </summary>
  private void _server_BeforeStartCancel(bool withServiceLock)
  {
    if (withServiceLock)
    {
      serviceLock.Lock();
    }
  }

  private void _server_AfterStartCancel(bool withServiceLock)
  {
    if (withServiceLock)
    {
      serviceLock.Unlock();
    }
  }

  /// <summary>
  /// Exception dialog.
  /// </summary>
  /// <param name="text">Dialog text.</param>
  /// <param name="ex">Thrown exception.</param>
  public static void ShowException(string text, Exception? ex)
  {
    // Modal, and disposed as soon as the user closes it.
    using var e = new TzFormException();
    e.Text = text;
    e.Exception = ex;
    e.ShowDialog();
  }
}
