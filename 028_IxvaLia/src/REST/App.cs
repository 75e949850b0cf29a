/*
 * Starts a self-hosted REST server process. The App constructor reads command-line switches into
 * GlobalSettings, rebuilds the web app folder from its zip, seeds the Settings files and starts a
 * named-pipe listener on a background task. Run then queues HostRest on the thread pool, whose
 * loop binds the HTTPS certificate, starts the OWIN server and waits on mreWeb. Pipe messages can
 * query status, request exit, or push new settings, which a debounced timer applies by calling Run
 * again. That call signals mreWeb so the host loop tears the server down and restarts it with the
 * new values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Owin.Hosting;
using IxtaVik;
using IxtaVik.HttpsManager;

namespace IxvaLia
{
    internal class App
    {
        /// <summary>
        /// Signalled to make the hosting loop drop the current server. It is reset at the start of
        /// every hosting pass, so a signal only ends the server that was running when it was set.
        /// </summary>
        readonly ManualResetEvent mreWeb = new ManualResetEvent(false);
        /// <summary>
        /// Cleared only by Exit; while it is true the hosting loop rebuilds the server after each
        /// stop.
        /// </summary>
        bool running = true;
        /// <summary>
        /// Non-null while the OWIN server is up. Run uses this to choose between queuing a new host
        /// thread and signalling the running one to restart.
        /// </summary>
        private IDisposable webServer;
        /// <summary>
        /// Cancelled by Exit; PipeListen checks it before opening each new pipe.
        /// </summary>
        CancellationTokenSource cts = new CancellationTokenSource();
        /// <summary>
        /// Set by Exit to release WaitExit.
        /// </summary>
        ManualResetEvent exitEvent = new ManualResetEvent(false);

        public App()
        {
            // Registered first so that failures during the argument parsing and file setup below
            // are logged.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("IxvaLia");
            Console.ResetColor();

            // Routes the IxtaVik library's log callbacks into this process's Logger.
            TzTypesSettings.OnLogMessage = OnLogMessage;
            TzTypesSettings.OnLogException = OnLogException;

            int pid = 0;
            // More than one INSTANCE= argument makes SingleOrDefault throw and aborts
            // construction. An INSTANCE= with nothing after the sign still sets an empty instance,
            // which is logged as "default".
            var arg1 = Environment.GetCommandLineArgs().SingleOrDefault(a => a.StartsWith("INSTANCE=", StringComparison.OrdinalIgnoreCase));
            if(!string.IsNullOrWhiteSpace(arg1))
            {
                arg1 = arg1.Substring(arg1.IndexOf('=') + 1);
                if (string.IsNullOrWhiteSpace(arg1))
                    arg1 = string.Empty;
                GlobalSettings.ServerInstance = arg1;
                Logger.LogInfo("Server Instance: {0}", string.IsNullOrWhiteSpace(arg1) ? "default" : GlobalSettings.ServerInstance);
            }
            Logger.LogInfo(TzTypesSettings.FullProductVersion + "\tTypes Version: " + TzUtils.GetFileVersion());

            // Flags match whole arguments through EqualNoCase, while KEY=value arguments match by
            // case-insensitive prefix and take everything after the first '='. A later valid
            // argument overwrites an earlier one for the same key.
            foreach (string s in Environment.GetCommandLineArgs())
            {
                if (TzIxtaVikHelper.EqualNoCase(s, "HTTP", false))
                {
                    GlobalSettings.HTTPS = false;
                    Logger.LogInfo("Command arguments: HTTP");
                }
                else if (TzIxtaVikHelper.EqualNoCase(s, "USESSL", false))
                {
                    GlobalSettings.UseSSL = true;
                    Logger.LogInfo("Command arguments: USESSL");
                }

                else if (TzIxtaVikHelper.EqualNoCase(s, "HOSTWEBAPP", false))
                {
                    GlobalSettings.HostWebApp = true;
                    Logger.LogInfo("Command arguments: HOSTWEBAPP");
                }
                else if (s.StartsWith("ADDRESS=", StringComparison.OrdinalIgnoreCase))
                {
                    string address = s.Substring(s.IndexOf('=') + 1);
                    if (!string.IsNullOrEmpty(address))
                    {
                        Logger.LogInfo("Command arguments: ADDRESS = " + address);
                        GlobalSettings.Address = address;
                    }
                }
                else if (s.StartsWith("PORT=", StringComparison.OrdinalIgnoreCase))
                {
                    // On failure TryParse overwrites the default, but the setting is only written
                    // on success. The Port setter replaces values outside 1..65535 with
                    // RestApiPort, so PORT=70000 logs 70000 yet leaves Port at the default.
                    int port = TzTypesSettings.RestApiPort;
                    if (int.TryParse(s.Substring(s.IndexOf('=') + 1), out port))
                    {
                        Logger.LogInfo("Command arguments: PORT = " + port);
                        GlobalSettings.Port = port;
                    }
                }
                else if (s.StartsWith("PID=", StringComparison.OrdinalIgnoreCase))
                {
                    // Run receives the parent PID through its own parameter, not from this value.
                    if (int.TryParse(s.Substring(s.IndexOf('=') + 1), out pid))
                    {
                        Logger.LogInfo("Command arguments: PID = " + pid);
                    }
                }
                else if (s.StartsWith("SERVERIP=", StringComparison.OrdinalIgnoreCase))
                {
                    GlobalSettings.ServerIP = s.Substring(s.IndexOf('=') + 1);
                    Logger.LogInfo("Command arguments: SERVERIP = " + GlobalSettings.ServerIP);
                }
                else if (s.StartsWith("SERVERPORT=", StringComparison.OrdinalIgnoreCase))
                {
                    int port = 0;
                    if (int.TryParse(s.Substring(s.IndexOf('=') + 1), out port))
                    {
                        GlobalSettings.ServerPort = port;
                        Logger.LogInfo("Command arguments: SERVERPORT = " + port);
                    }
                }
                else if (s.StartsWith("CERTTHUMBPRINT=", StringComparison.OrdinalIgnoreCase))
                {
                    GlobalSettings.CertThumbprint = s.Substring(s.IndexOf('=') + 1);
                    Logger.LogInfo("Command arguments: CERTTHUMBPRINT = " + GlobalSettings.CertThumbprint);
                }
                
            }

            // When the zip is present the web app folder is rebuilt from it: each top-level
            // subfolder except Settings and each top-level file is deleted, then the archive is
            // extracted over the root. Failures are logged per item and skipped, so one locked
            // file does not stop the refresh.
            if (File.Exists(GlobalSettings.WebAppZip))
            {
                Logger.LogInfo("Delete old WebApp...");
                if (Directory.Exists(GlobalSettings.WebAppRoot))
                {
                    foreach (string dir in Directory.GetDirectories(GlobalSettings.WebAppRoot, "*", SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            // Keeping the Settings folder preserves Contact.json and the logo
                            // across refreshes.
                            if (!TzIxtaVikHelper.EqualNoCase(dir, GlobalSettings.SettingsFolder, false))
                                Directory.Delete(dir, true);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("Can't delete folder: " + dir + "\n Exception: " + ex.Message);
                        }
                    }
                    foreach (string file in Directory.GetFiles(GlobalSettings.WebAppRoot))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError("Can't delete folder: " + file + "\n Exception: " + ex.Message);
                        }
                    }
                }
                
                try
                {
                    Logger.LogInfo("Unzip WebApp ... ");
                    // ZipArchiveExtensions.ExtractToDirectory with overwrite creates missing
                    // folders and overwrites existing files. It throws on any entry that would
                    // resolve outside WebAppRoot; that exception lands in the catch below, and
                    // entries extracted before it stay on disk.
                    System.IO.Compression.ZipFile.Open(GlobalSettings.WebAppZip, ZipArchiveMode.Read).ExtractToDirectory(GlobalSettings.WebAppRoot, true);
                    Logger.LogInfo("OK");
                }
                catch (Exception ex)
                {
                    Logger.LogError("Unzip failed \n Exception: " + ex.Message);
                }

                
            }

            // Runs after the refresh because the Settings folder sits inside WebAppRoot.
            if (!Directory.Exists(GlobalSettings.SettingsFolder))
            {
                Logger.LogInfo("Create Settings Folder... ");
                Directory.CreateDirectory(GlobalSettings.SettingsFolder);
                Logger.LogInfo("OK");
            }

            // Defaults are copied from embedded resources only when the file is absent, so edited
            // copies are never overwritten.
            if (!File.Exists(GlobalSettings.ContactFile))
            {
                Logger.LogInfo("Create Contact File... ");
                Assembly asm = Assembly.GetExecutingAssembly();
                string dataName = "IxvaLia.Settings.Contact.json";

                using (Stream input = asm.GetManifestResourceStream(dataName))
                using (FileStream output = File.OpenWrite(GlobalSettings.ContactFile))
                    input.CopyTo(output);
                Logger.LogInfo("OK");
            }

            if (!File.Exists(GlobalSettings.LogoFilePath))
            {
                Logger.LogInfo("Create Logo File... ");
                Assembly asm = Assembly.GetExecutingAssembly();
                string dataName = "IxvaLia.Settings.companyLogoBig.png";

                using (Stream input = asm.GetManifestResourceStream(dataName))
                using (FileStream output = File.OpenWrite(GlobalSettings.LogoFilePath))
                    input.CopyTo(output);
                Logger.LogInfo("OK");
            }


            Logger.LogInfo("Run REST Server");
            Console.CancelKeyPress += new ConsoleCancelEventHandler(Console_CancelKeyPress);
            Console.WriteLine("[Press CTRL+C to exit]");

            // The pipe listener runs for the life of the process; the token is only checked
            // between connections.
            Task.Run(() => PipeListen(), cts.Token);
        }

        internal void WaitExit()
        {
            // Blocks the caller until Exit sets exitEvent.
            exitEvent.WaitOne();
        }

        internal void Exit()
        {
            // Signals every loop to stop, then Environment.Exit ends the process with code 0, so
            // this method does not return.
            cts.Cancel();
            running = false;
            mreWeb.Set();
            exitEvent.Set();
            Environment.Exit(0);
        }

        internal void Run(int PID=0)
        {
            
            // A nonzero PID ties this server's lifetime to that process. If the process cannot be
            // found, this one exits with code 1 before any server starts.
            if (PID != 0)
            {
                _parentProcess = null;
                try
                {
                    _parentProcess = Process.GetProcessById(PID);
                }
                catch (Exception e)
                {
                    Logger.LogError("Exception: " + e.Message);
                }
                if (_parentProcess == null)
                {
                    Logger.LogError("Error: Parent process not found");
                    Environment.Exit(1);
                }

               
                Logger.LogInfo("Parent process: ID={0}, Name={1}.exe", _parentProcess.Id, _parentProcess.ProcessName);
            }
            // The first call queues the hosting thread. Later calls, such as the restart timer in
            // PipeListen, signal mreWeb so the running loop stops its server and rebuilds it from
            // the current GlobalSettings. Calls with PID 0 keep the parent process already stored.
            if (webServer == null)
                ThreadPool.QueueUserWorkItem(new WaitCallback(HostRest));                
            else
                mreWeb.Set();
        }

        /// <summary>
        /// Serves one request per connection: a fresh NamedPipeServerStream on GlobalSettings.PIPE
        /// waits for a client, reads a single line, writes one reply and is disposed before the
        /// next pass. Requests are compared with the names of Msg values, and any other line
        /// containing the text TzRestSettings is treated as a settings message. Unmatched lines get
        /// no reply.
        /// </summary>
        private void PipeListen()
        {
            while (!cts.IsCancellationRequested)
            {
                using (var pipeServer = new NamedPipeServerStream(GlobalSettings.PIPE, PipeDirection.InOut))
                {

                    pipeServer.WaitForConnection();
                    var r = new StreamReader(pipeServer);
                    var w = new StreamWriter(pipeServer);

                    var message = r.ReadLine();
                    if (message == Msg.MSG_ISRUNNING_RQ.ToString())
                    {
                        w.Write(TzCommandError.NoError);
                        w.Flush();
                        continue;
                    }
                    else if (message == Msg.MSG_GETSTATUS_RQ.ToString())
                    {
                        // The reply is "OK" once HostRestCore has started the server, and "INIT"
                        // before that or while it restarts.
                        w.Write(Hosted ? "OK" : "INIT");
                        w.Flush();
                        continue;
                    }
                    else if (message == Msg.MSG_EXIT_RQ.ToString())
                    {
                        // The reply is flushed before exiting so the client receives it.
                        w.Write(TzCommandError.NoError);
                        w.Flush();
                        Logger.LogInfo("Receive EXIT from pipe");
                        Environment.Exit(0);
                        return;
                    }
                    else if (message != null && message.Contains(nameof(TzRestSettings)))
                    {
                        // The acknowledgement is sent before the settings are deserialized, so it
                        // does not tell the client whether they parsed.
                        w.Write(TzCommandError.NoError);
                        w.Flush();
                        Logger.LogInfo("Receive SETTINGS from pipe");
                        var rrs = new TzRestSettings();
                        rrs.Deserialize(message);
                        // Each field is copied only when it differs, so the log lists just the
                        // changes. New values do not affect a running server until the host loop
                        // restarts it.
                        if (rrs.ServerInstance != GlobalSettings.ServerInstance)
                        {
                            GlobalSettings.ServerInstance = rrs.ServerInstance;
                            Logger.LogInfo("Server Instance: {0}", string.IsNullOrWhiteSpace(GlobalSettings.ServerInstance) ? "default" : GlobalSettings.ServerInstance);
                        }
                        if(rrs.Address != GlobalSettings.Address)
                        {
                            Logger.LogInfo("Rest Address = " + rrs.Address);
                            GlobalSettings.Address = rrs.Address;
                        }
                        if(rrs.Port != GlobalSettings.Port)
                        {
                            Logger.LogInfo("Rest Port = " + rrs.Port);
                            GlobalSettings.Port = rrs.Port;
                        }
                        if (rrs.ServerIP != GlobalSettings.ServerIP)
                        {
                            Logger.LogInfo("Server IP = " + rrs.ServerIP);
                            GlobalSettings.ServerIP = rrs.ServerIP;
                        }
                        if (rrs.ServerPort != GlobalSettings.ServerPort)
                        {
                            Logger.LogInfo("Server Port = " + rrs.ServerPort);
                            GlobalSettings.ServerPort = rrs.ServerPort;
                        }
                        if (rrs.CertThumbprint != GlobalSettings.CertThumbprint)
                        {
                            Logger.LogInfo("CertThumbprint = " + rrs.CertThumbprint);
                            GlobalSettings.CertThumbprint = rrs.CertThumbprint;
                        }
                        if (rrs.HOST_WEB_APP != GlobalSettings.HostWebApp)
                        {
                            Logger.LogInfo("Host Web App = " + rrs.HOST_WEB_APP);
                            GlobalSettings.HostWebApp = rrs.HOST_WEB_APP;
                        }
                        if(rrs.HTTPS != GlobalSettings.HTTPS)
                        {
                            Logger.LogInfo(string.Format("Use {0}" , rrs.HTTPS ? "HTTPS" : "HTTP"));
                            GlobalSettings.HTTPS = rrs.HTTPS;
                        }
                        if (rrs.USESSL != GlobalSettings.UseSSL)
                        {
                            Logger.LogInfo("Use SSL = " + rrs.USESSL);
                            GlobalSettings.UseSSL = rrs.USESSL;
                        }

                        // Debounces restarts: each settings message bumps timerID and starts a
                        // one-shot timer carrying that ID, which restarts only if no later message
                        // has bumped it. Example: two messages 200 ms apart with RestartDelay 1000
                        // start timers 1 and 2. Timer 1 sees timerID 2 and skips, and timer 2
                        // calls Run once. A RestartDelay of zero or less applies the settings
                        // without a restart.
                        if (rrs.RestartDelay > 0)
                        {
                            Logger.LogInfo("Restart: " + rrs.RestartDelay + "ms");
                            timerID++;
                            new System.Threading.Timer((state) =>
                            {                                
                                if(timerID == (int)state)
                                {
                                    Logger.LogInfo("Run restart");
                                    Run();
                                }
                                else
                                    Logger.LogInfo("Restart skipped");
                            }, timerID, rrs.RestartDelay, 0);
                        }

                        continue;
                    }
                }
                
            }
        }
        

        /// <summary>
        /// The parent process whose exit ends this one; null when no PID was given.
        /// </summary>
        private Process _parentProcess;
        /// <summary>
        /// Generation counter for restart timers; only the newest timer may call Run.
        /// </summary>
        private int timerID;
        /// <summary>
        /// Written by the host thread and read by the pipe thread to answer status requests.
        /// </summary>
        private static bool Hosted;

        /// <summary>
        /// Thread-pool entry point. Any exception escaping HostRestCore ends hosting and is logged
        /// with the innermost exception's message and stack trace. Because the finally in
        /// HostRestCore clears webServer, a later Run queues a fresh host thread.
        /// </summary>
        private void HostRest(object state)
        {
            try
            {
                if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
                    Thread.CurrentThread.Name = "HostRest Thread";
                HostRestCore();
            }
            catch (Exception exc)
            {
                exc = exc.GetBaseException();
                string msg = exc.Message;
                msg += Environment.NewLine + exc.StackTrace;
                Logger.LogError("App Exception: " + msg);
            }
        }

        /// <summary>
        /// Each pass of the outer loop builds the base address from the current settings, syncs the
        /// certificate binding, starts the server and waits until mreWeb or the parent's exit ends
        /// it. Disposing the server and looping again is how a restart applies new settings. The
        /// method returns once running is false.
        /// </summary>
        private void HostRestCore()
        {
            while (running)
            {
                Hosted = false;
                mreWeb.Reset();
                string protocol = GlobalSettings.HTTPS ? "https" : "http";
                string baseAddress = string.Format("{0}://{1}:{2}", protocol, GlobalSettings.Address, GlobalSettings.Port);
                try
                {
                    var ep = new System.Net.IPEndPoint(System.Net.IPAddress.Any, GlobalSettings.Port);

                    var certificateRepo = new HttpsCertificateRepository();
                    // Bindings are matched by RestID and port. Unless exactly one exists with the
                    // configured thumbprint, all of them are removed and, if a thumbprint is set,
                    // a new one is bound on all addresses for that port from the My store. With no
                    // thumbprint the port is left unbound, and this step runs whether or not HTTPS
                    // is on.
                    var bindings = certificateRepo.Query().Where(x => x.AppId == TzTypesSettings.RestID && x.IpPort.Port == GlobalSettings.Port).ToList();

                    if (bindings.Count != 1 || !TzIxtaVikHelper.EqualNoCase(bindings[0].Thumbprint,GlobalSettings.CertThumbprint,false))
                    {
                        if (bindings.Count > 0)
                        {
                            //delete all
                            foreach (var b in bindings)
                            {
                                certificateRepo.Delete(b.IpPort);
                            }
                        }
                        if (!string.IsNullOrEmpty(GlobalSettings.CertThumbprint))
                        {
                            certificateRepo.Bind(new CertificateBinding(GlobalSettings.CertThumbprint, StoreName.My, ep, TzTypesSettings.RestID, null));
                        }
                    }

                    // The using disposes the server when the wait loop breaks, before the finally
                    // clears the field.
                    using (webServer = WebApp.Start<Startup>(baseAddress))
                    {
                        Logger.LogInfo("Server starts at: {0}", ConsoleColor.Yellow, baseAddress);
                        Hosted = true;
                        while (running)
                        {
                            // With a parent process the wait polls every second: the parent
                            // exiting ends this process with code 0, while mreWeb breaks out to
                            // restart. That break also leaves the while (running) loop, so the
                            // restart path skips the one-second wait below.
                            if (_parentProcess != null)
                            {
                                bool withEvent = true;
                                Process proc = _parentProcess;
                                while (!proc.HasExited)
                                {
                                    if(proc.WaitForExit(1000))
                                        break;

                                    if (mreWeb.WaitOne(0))
                                    {
                                        withEvent = false;
                                        break;
                                    }
                                }
                                if(withEvent)
                                    Environment.Exit(0);
                                else
                                    break;
                            }

                            // Without a parent process, mreWeb is polled with a one-second
                            // timeout.
                            if (mreWeb.WaitOne(1000))
                                break;                 
                        }
                        Logger.LogInfo("Done server");
                        // Returns to the outer loop, which starts a new server only while running
                        // is still true.
                        continue;
                    }
                }
                finally
                {
                    // Cleared whether the loop restarts or throws, so Run can tell that no server
                    // is up.
                    webServer = null;
                    Hosted = false;
                }
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not derive from Exception, so the other case logs its ToString.
            if(e.ExceptionObject is Exception)
            {
                Exception ex = e.ExceptionObject as Exception;
                ex = ex.GetBaseException();
                Logger.LogError("UnhandledException: " + ex.Message);
            }
            else
            Logger.LogError("UnhandledException: " + e.ExceptionObject.ToString());            
        }

        /// <summary>
        /// NoInlining keeps this as its own stack frame when the library calls back into it. The
        /// source is left-aligned in a 60-character column, followed by a tab and the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnLogMessage(string source, string message, int skipFrames = 0)
        {
            Logger.LogInfo("{0,-60}\t{1}", source, message);

        }

        /// <summary>
        /// Logs the innermost exception under a line with the source and a tab-indented EXCEPTION:
        /// header. Each continuation line of the exception's message and stack trace is indented by
        /// a tab.
        /// </summary>
        private void OnLogException(string source, Exception ex, bool assert = false)
        {
            ex = ex.GetBaseException();
            StringBuilder w = new StringBuilder();
            var exmsg = ex.Message;
            w.Append(exmsg.Replace(Environment.NewLine, Environment.NewLine + "\t"));
            if (!string.IsNullOrEmpty(ex.StackTrace))
                w.Append(string.Format("{0}\tSTACKTRACE:{0}\t{1}", Environment.NewLine, ex.StackTrace.Replace(Environment.NewLine, Environment.NewLine + "\t")));

            Logger.LogError("{1}{0}\tEXCEPTION:{2}{0}", Environment.NewLine, source, w.ToString());
        }

        /// <summary>
        /// Ctrl+C goes through Exit, which ends the process with code 0.
        /// </summary>
        private void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            Exit();
            e.Cancel = true;
        }
    }
}
