/*
 * Tray application that hosts the named-pipe service used by AlibabaProxyClient. Main takes the
 * GUID from its only argument. The constructor shows a tray icon with an Exit item and starts a
 * ServiceHost for AlibabaProxyServerEx at the pipe address built from that GUID. It then sets the
 * named event the client waits on. The Exit item, an unhandled exception, the end of the session
 * and the service's Done all lead to Application.Exit.
 */
using ATM;
using System;
using System.ServiceModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using WelbeDex.Properties;
using System.Text;
using Microsoft.Win32;

namespace LORRADEX
{
  public class App : ApplicationContext
  {
    internal NotifyIcon icon;

    private ServiceHost host = null;
    private static string GUID = string.Format("{0:N}", Guid.Empty);
    private bool isHosted = false;
    /// <summary>
    /// Set in Main so that AlibabaProxyServerEx.Done can reach the icon.
    /// </summary>
    internal static App instance = null;




    public App()
    {
      icon = new NotifyIcon();
      icon.Text = "OBBENIX Exchange Host";
      icon.ContextMenuStrip = new ContextMenuStrip();
      ToolStripMenuItem mi = new ToolStripMenuItem("Exit");
      mi.Click += mi_Exit_Click;
      icon.ContextMenuStrip.Items.Add(mi);
      icon.Icon = Resources.notifyIcon;
      icon.Visible = true;

      StartHost();
    }

    /// <summary>
    /// The host is stopped before the icon is removed; DoneIcon also tolerates the earlier call
    /// from AlibabaProxyServerEx.Done.
    /// </summary>
    protected override void ExitThreadCore()
    {
      StopHost();
      DoneIcon();
      base.ExitThreadCore();
    }



    private void StartHost()
    {
      LogMessage("StartHost", "");

      // A second call while a host exists does nothing.
      if (host != null)
        return;

      try
      {
        host = new ServiceHost(typeof(AlibabaProxyServerEx));
        var uri = AlibabaTypes.URI(GUID);
        var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
        binding.ReceiveTimeout = TimeSpan.MaxValue;
        binding.MaxReceivedMessageSize = Int32.MaxValue;
        host.AddServiceEndpoint(typeof(IAlibabaProxy), binding, uri);
        host.Faulted += host_Faulted;
        host.Open(TimeSpan.FromSeconds(30));
        isHosted = true;

        LogMessage("StartHost", "Address: " + uri);

        // задать сигнал, что порт открыт
        using (EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.ManualReset, "Event-" + GUID))
        {
          // The event is set only after Open succeeds, so the client never connects to a pipe that
          // is not yet listening. The client already holds a handle to the same name, so the event
          // stays signaled after this handle is disposed.
          ewh.Set();
        }
      }
      catch (Exception ex)
      {
        LogException("StartHost", ex);
        // On failure the event is never set, so the client gives up after its 15 second budget.
        host = null;
      }
    }

    private void StopHost()
    {
      LogMessage("StopHost", "");
      // Cleared first, so a fault raised during Close does not call StopHost again through
      // host_Faulted.
      isHosted = false;
      if (host != null)
      {
        LogMessage("StopHost", "Close");
        try
        {
          Thread.Sleep(100);
          host.Close();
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

    internal void ShowBalloonTip(int timeout, string caption, string message, ToolTipIcon toolTipIcon)
    {
      if (icon != null)
      {
        icon.ShowBalloonTip(timeout, caption, message, toolTipIcon);
        Application.DoEvents();
      }
    }

    internal void DoneIcon()
    {
      if (icon != null)
      {
        // The icon is hidden before Dispose so it leaves the tray; setting it to null makes later
        // calls do nothing.
        icon.Visible = false;
        icon.Dispose();
        icon = null;
      }
    }


    public static int Main(string[] args)
    {
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      SystemEvents.SessionEnding += SystemEvents_SessionEnding;
      Application.EnableVisualStyles();

      // With any other argument count the default GUID stays, and the pipe name then differs from
      // the one a client built from its fresh GUID.
      if (args.Length == 1)
        GUID = args[0];

      // Application.Run blocks until the application exits; the App is then disposed, and Main
      // always returns 0.
      using (instance = new App())
        Application.Run(instance);

      return 0;
    }


    static void LogMessage(string source, string message)
    {
      LogMessageCore(source, message);
    }

    static void LogMessageCore(string source, string message)
    {
      Trace.WriteLine(string.Format("{0:HH:mm:ss.fff}\t{1}\t{2}", DateTime.Now, source, message));
    }

    static void LogException(string source, Exception ex)
    {
      // A tab is added after every line break in the message and stack trace, so both stay grouped
      // under one log entry.
      StringBuilder sb = new StringBuilder(string.Format("{0}\tEXCEPTION:", Environment.NewLine));
      string message = ex.Message;
      sb.Append(message.Replace(Environment.NewLine, Environment.NewLine + "\t"));

      if (!string.IsNullOrEmpty(ex.StackTrace))
        sb.Append(string.Format("{0}\tSTACKTRACE:{0}\t{1}", Environment.NewLine, ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")));

      LogMessage(source, sb.ToString());
    }

    private void host_Faulted(object sender, EventArgs e)
    {
      LogMessage("EVENT", "host.Faulted");
      if (isHosted)
        StopHost();
    }

    void mi_Exit_Click(object sender, EventArgs e)
    {
      Application.Exit();
    }

    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      Application.Exit();
    }

    static void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
    {
      Application.Exit();
    }

  }
}
