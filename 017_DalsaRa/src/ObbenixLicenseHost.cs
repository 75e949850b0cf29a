using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using IxtaVik;

namespace DalsaRa
{
partial class ObbenixLicenseHost
{
    private static List<string> logs = new List<string>();
    private static object syncLog = new object();
    /// <summary>
    /// True only between a successful Open and the next StopHost. host_Faulted uses it to decide
    /// whether to stop.
    /// </summary>
    private static bool isHosted = false;
    /// <summary>
    /// Set by host_Faulted and never reset in this class, so once set it stays set.
    /// </summary>
    private static ManualResetEvent syncEvent = new ManualResetEvent(false);

    static ServiceHost host = null;
    public ObbenixLicenseHost()
    {
    }
    /// <summary>
    /// id adds a sub-path: null leaves the base address as it is, while an id such as "7" appends
    /// "/7" to it.
    /// </summary>
    public static void StartHost(string id = null)
    {
        // Logs an empty message only to record entry. LogMessage supplies the method name.
        LogMessage("");

        if (host != null)
            return;

        try
        {
            host = new ServiceHost(typeof(LicenseService));
            string baseAddress = String.Format("net.pipe://localhost/{0}{1}", "DalsaRa", id == null ? "" : "/" + id);
            // unter Mono hat der Client keinen net.pipe-Kanal: dort net.tcp auf 127.0.0.1 (TzTypesSettings.LicensePort;
            // "localhost" bindet Mono an alle Adressen)
            if (TzTypesSettings.IsLinux)
                baseAddress = baseAddress.Replace("net.pipe://localhost/", "net.tcp://127.0.0.1:" + TzTypesSettings.LicensePort + "/");
            host.AddServiceEndpoint(
                typeof(ILicenseServiceContract),
                TzLicenseProxyManager.CreateBinding(),
                baseAddress
                );
            // The handler is attached before Open, so faults after opening are handled.
            host.Faulted += new EventHandler(host_Faulted);
            // Open waits up to 30 seconds. A timeout or an address already in use throws into the
            // catch below.
            host.Open(TimeSpan.FromSeconds(30));
            isHosted = true;
            LogMessage("Address: " + baseAddress);
        }
        catch (Exception ex)
        {
            LogException(ex);
            // Resetting host lets a later StartHost retry instead of returning at the null check.
            host = null;
        }
    }

    public static void StopHost()
    {
        LogMessage("");
        // isHosted is cleared before Close, so a Faulted event raised while closing does not call
        // StopHost again.
        isHosted = false;
        if (host != null)
        {
            LogMessage("Close");
            try
            {
                host.Close(TimeSpan.FromSeconds(5));
            }
            catch (Exception e)
            {
                LogException(e);
            }
            finally
            {
                // host is dropped even when Close throws, so StartHost can create a fresh host.
                host = null;
            }
        }
    }

    #region Log

    /// <summary>
    /// GetFrame(1) is the method that called LogMessage. {0,-64} pads "SOURCE [type.method]" with
    /// spaces on the right up to 64 characters, and longer text is kept whole.
    /// </summary>
    private static void LogMessage(string message)
    {
        // get call stack
        StackTrace stackTrace = new StackTrace();
        // get calling method name
        string source = String.Format("{0,-64}", "SOURCE [" + stackTrace.GetFrame(1).GetMethod().DeclaringType.FullName + "." + stackTrace.GetFrame(1).GetMethod().Name + "]");
        LogMessageCore(source, message);
    }

    /// <summary>
    /// The lock keeps concurrent writers from interleaving. Each line holds local time to the
    /// millisecond, the source column and the message, separated by tabs.
    /// </summary>
    private static void LogMessageCore(string source, string message)
    {
        // Protokoll über Trace (unter Mono: MONO_TRACE_LISTENER=Console.Out)
        lock (syncLog)
            Trace.WriteLine(String.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}", DateTime.Now, source, message));
    }

    /// <summary>
    /// Builds a multi-line entry: a newline, then EXCEPTION: with the message, then, if present,
    /// STACKTRACE: with the trace. Every continuation line is indented by a tab.
    /// </summary>
    private static void LogException(Exception ex)
    {
        // get call stack
        StackTrace stackTrace = new StackTrace();
        // get calling method name
        string source = String.Format("{0,-64}", "SOURCE [" + stackTrace.GetFrame(1).GetMethod().DeclaringType.FullName + "." + stackTrace.GetFrame(1).GetMethod().Name + "]");

        StringBuilder sb = new StringBuilder(String.Format("{0}\tEXCEPTION:", Environment.NewLine));
        string exMsg = ex.Message;
        sb.Append(exMsg.Replace(Environment.NewLine, Environment.NewLine + "\t"));
        // StackTrace is null for an exception that was never thrown, so the section is skipped in
        // that case.
        if (!String.IsNullOrEmpty(ex.StackTrace))
        {
            sb.Append(String.Format("{0}\tSTACKTRACE:{0}\t{1}", Environment.NewLine, ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")));
        }

        LogMessageCore(source, sb.ToString());
    }

    #endregion

    private static void host_Faulted(object sender, EventArgs e)
    {
        syncEvent.Set();
        LogMessage("host.Faulted");
        // During a failing Open, isHosted is still false, so cleanup is left to StartHost's catch.
        if (isHosted)
        {
            StopHost();
        }
    }
}
}
