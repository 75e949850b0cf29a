/*
 * Installs and removes the product's assemblies, services and processes, and keeps an install date
 * in the registry. ObbenixInstall adds the listed assemblies to the GAC when
 * TzTypesSettings.WithGAC is set, registers the COM assembly, stores the install date with
 * SetData, uninstalls the scan service if present, and starts the Utility and Server services.
 * ObbenixUninstall asks running product processes to exit, then stops services, posts quit
 * messages and kills what is left, saves the date again, and removes the GAC and COM entries.
 * Every registry access goes through the 32-bit view of HKLM. The static productCode, refreshed by
 * GetProductCode, decides which uninstall key GetUninstallKey opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data;
using System.Diagnostics;
using System.EnterpriseServices.Internal;
using System.IO;
using System.IO.Pipes;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Windows.Forms;


namespace IxtaVik
{
    public static class TzUtility
    {
        /// <summary>
        /// Start is 1, so the members run 1 to 4; DoObbenixService maps each one to a command-line
        /// switch and to a ServiceController sequence.
        /// </summary>
        public enum DoAction { Start = 1, Stop, Pause, Restart };

        /// <summary>
        /// Window message ids posted to the threads of other processes in ObbenixUninstall:
        /// WM_SYSCOMMAND with SYSCOMMAND_CLOSE goes to the REST server, and WM_QUIT goes to every
        /// other process.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SYSCOMMAND_CLOSE = 0x0500;
        private const int WM_QUIT = 0x0012;

        /// <summary>
        /// One Publish instance is shared by the four GAC and COM helpers below.
        /// </summary>
        static Publish publish = new Publish();
        /// <summary>
        /// File names are joined to Application.StartupPath. They go into the GAC only when WithGAC
        /// is set, but ObbenixUninstall tries to remove them every time; missing files are skipped.
        /// </summary>
        private static string[] GacAssemblies = {"IxtaVik.dll", "OBBENIX SAPI.dll", "OBBENIX LIB.dll", "OBBENIX CLIB.dll", "OBBENIX SLIB.dll" };
        /// <summary>
        /// The subset that RegisterAssemblies and UnregisterAssemblies pass to COM registration.
        /// </summary>
        private static string[] RegAssemblies = { "OBBENIX SAPI.dll" };
        /// <summary>
        /// Fallback used until GetProductCode finds a ProductCode value in the registry; it becomes
        /// the subkey name under the Windows Uninstall key.
        /// </summary>
        private static string productCode = "{3BB71F74-7173-4B0D-93F0-F8E29A845987}";
        /// <summary>
        /// The same value name is read and deleted under the uninstall key and written under the
        /// product key.
        /// </summary>
        private static string obbenixDataName = "ObbenixData";
        /// <summary>
        /// A single shared instance: GetData resets and returns this object itself, and SetData
        /// writes its InstallDate, so callers holding it see later changes.
        /// </summary>
        private static ObbenixData data = new ObbenixData();

        #region Private Methods

        /// <summary>
        /// Refreshes productCode, resets the shared data to DateTime.MinValue, then loads the
        /// stored yyyyMMdd string from the product key into it. If the key is missing, the value is
        /// empty or unparsable, or any exception other than ObbenixHaltException occurs,
        /// InstallDate stays MinValue. ObbenixHaltException is rethrown to the caller. The returned
        /// object is the static instance, not a copy.
        /// </summary>
        public static ObbenixData GetData()
        {
            try
            {
                GetProductCode();
                // Resetting first keeps a failed read from returning the date left by an earlier
                // call.
                data.Reset();
                RegistryKey key = GetObbenixDataKey(false);
                if (key != null)
                {
                    string val = (string)key.GetValue(obbenixDataName, string.Empty);
                    if (!string.IsNullOrEmpty(val))
                        data.Value = val;
                    key.Close();
                }
            }
            catch (ObbenixHaltException)
            {
                throw;
            }
            catch (Exception ex)
            {
            }
            return data;
        }

        /// <summary>
        /// Moves the install date into the product key and returns true once that key opens; it
        /// returns false if the key is absent or anything throws. If the uninstall key already
        /// holds the value, it is taken, deleted there and written over whatever the product key
        /// has. Otherwise the date comes from the uninstall key's InstallDate, or from today when
        /// that key is missing. That date is written only when the product key has no value yet, so
        /// a date already stored there is kept.
        /// </summary>
        public static bool SetData()
        {
            const string digitDateFormat = "yyyyMMdd";
            try
            {
                GetProductCode();
                string val = string.Empty;
                // Default date when the uninstall key cannot be opened at all.
                DateTime dt = DateTime.Today;
                using (RegistryKey key = GetUninstallKey(true))
                {
                    if (key != null)
                    {
                        object obj = key.GetValue(obbenixDataName, null);
                        if (obj != null)
                        {
                            val = (string)obj;
                            // Deleting here moves the value rather than copying it, so a later
                            // call takes the InstallDate branch.
                            key.DeleteValue(obbenixDataName);
                        }
                        else
                        {
                            // A missing InstallDate value falls back to today's date in the same
                            // yyyyMMdd form.
                            obj = key.GetValue("InstallDate", dt.ToString(digitDateFormat));
                            // On a parse failure TryParseExact sets dt to DateTime.MinValue, and
                            // that date is then stored as the install date.
                            DateTime.TryParseExact((string)obj, digitDateFormat, null, System.Globalization.DateTimeStyles.None, out dt);
                        }
                    }
                }
                using (RegistryKey key = GetObbenixDataKey(true))
                {
                    if (key != null)
                    {
                        if (string.IsNullOrEmpty(val))
                        {
                            // An existing value is left untouched, so repeated calls keep the
                            // first stored date.
                            if (key.GetValue(obbenixDataName, null) == null)
                            {
                                // Going through data also updates the shared instance, and Value
                                // formats with the invariant culture.
                                data.InstallDate = dt;
                                val = data.Value;

                                key.SetValue(obbenixDataName, val);
                            }
                        }
                        else
                            key.SetValue(obbenixDataName, val);

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Drives the server service in one of two ways. With withUtility false it uses
        /// ServiceController and waits up to 30 s for each state change. With withUtility true the
        /// switch only picks the command-line flag, and the external program at
        /// TzTypesSettings.BelraZoPath is launched with it. Any exception, including a
        /// WaitForStatus timeout, is caught below: its message goes into msg and the result is
        /// false. A missing service returns false with a "not found" message.
        /// </summary>
        private static bool DoObbenixService(DoAction action, bool withUtility, out string msg, bool wait = true)
        {
            bool ok = true;
            string cmdLine = string.Empty;
            msg = null;
            try
            {
                switch (action)
                {
                    case DoAction.Start:
                        cmdLine = "-startserver";
                        if (!withUtility)
                        {
                            using (ServiceController serviceController = TzServiceManager.FindService("OBBENIX Server"))
                            {
                                if (serviceController == null)
                                {
                                    msg = string.Format("Windows Service {0} not found", "OBBENIX Server");
                                    return false;
                                }
                                // Returns a service object and finds the first entry
                                //  on the local computer with a ServiceName of OBBENIX Server
                                serviceController.Refresh();
                                // Stopped is started and Paused is continued; pending states are
                                // left as they are and the call still succeeds.
                                if (serviceController.Status == ServiceControllerStatus.Stopped)
                                {
                                    serviceController.Start();
                                    serviceController.WaitForStatus(
                                        ServiceControllerStatus.Running,
                                        TimeSpan.FromSeconds(30));
                                }
                                else if (serviceController.Status == ServiceControllerStatus.Paused)
                                {
                                    serviceController.Continue();
                                    serviceController.WaitForStatus(
                                        ServiceControllerStatus.Running,
                                        TimeSpan.FromSeconds(30));
                                }
                            }
                        }
                        break;
                    case DoAction.Stop:
                        cmdLine = "-stopserver";
                        if (!withUtility)
                        {
                            using (ServiceController serviceController = TzServiceManager.FindService("OBBENIX Server"))
                            {
                                if (serviceController == null)
                                {
                                    msg = string.Format("Windows Service {0} not found", "OBBENIX Server");
                                    return false;
                                }
                                serviceController.Refresh();
                                // Every state other than Stopped, including Paused, is sent Stop.
                                if (serviceController.Status != ServiceControllerStatus.Stopped)
                                {
                                    serviceController.Stop();
                                    serviceController.WaitForStatus(
                                        ServiceControllerStatus.Stopped,
                                        TimeSpan.FromSeconds(30));
                                }
                            }
                        }
                        break;
                    case DoAction.Pause:
                        cmdLine = "-pauseserver";
                        if (!withUtility)
                        {
                            using (ServiceController serviceController = TzServiceManager.FindService("OBBENIX Server"))
                            {
                                if (serviceController == null)
                                {
                                    msg = string.Format("Windows Service {0} not found", "OBBENIX Server");
                                    return false;
                                }
                                serviceController.Refresh();
                                // Only a Running service is paused; any other state is left alone
                                // and the call succeeds.
                                if (serviceController.Status == ServiceControllerStatus.Running)
                                {
                                    serviceController.Pause();
                                    serviceController.WaitForStatus(
                                        ServiceControllerStatus.Paused,
                                        TimeSpan.FromSeconds(30));
                                }
                            }
                        }
                        break;
                    case DoAction.Restart:
                        cmdLine = "-restartserver";
                        if (!withUtility)
                        {
                            using (ServiceController serviceController = TzServiceManager.FindService("OBBENIX Server"))
                            {
                                if (serviceController == null)
                                {
                                    msg = string.Format("Windows Service {0} not found", "OBBENIX Server");
                                    return false;
                                }
                                serviceController.Refresh();
                                if (serviceController.Status != ServiceControllerStatus.Stopped)
                                {
                                    serviceController.Stop();
                                    serviceController.WaitForStatus(
                                        ServiceControllerStatus.Stopped,
                                        TimeSpan.FromSeconds(30));
                                }
                                // ServiceController caches Status until Refresh, so without this
                                // the check below would still see the state from before the stop.
                                serviceController.Refresh();
                                if (serviceController.Status != ServiceControllerStatus.Running)
                                {
                                    serviceController.Start();
                                    serviceController.WaitForStatus(
                                        ServiceControllerStatus.Running,
                                        TimeSpan.FromSeconds(30));
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                ok = false;
            }
            // In utility mode the result depends only on the launched process; the direct-service
            // branch above did not run.
            if (withUtility)
            {
                // Only the file name of the running executable is compared, ignoring case, so a
                // copy of the utility under any folder also returns false here.
                if (StringComparer.OrdinalIgnoreCase.Compare(System.IO.Path.GetFileName(Application.ExecutablePath), "OBBENIX Utility.exe") == 0)
                {
                    // to avoid infinite recursion 
                    // when called by client programs (OBBENIX Client or Setup)
                    return false;
                }
                try
                {
                    using (Process process = Process.Start(TzTypesSettings.BelraZoPath, cmdLine))
                    {
                        // With wait false the method returns as soon as the process is started:
                        // msg stays null and the exit code is never read.
                        if (!wait)
                            return (process != null);

                        process.WaitForExit();
                        // Exit code 1 means success; any other code, 0 included, gives false and a
                        // localized message carrying that code.
                        ok = (process.ExitCode == 1);
                        if (!ok)
                            msg = TzLocalization.CreateText(520106, "Obbenix Utility internal error. Code = {0}", process.ExitCode);
                    }
                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                    return false;
                }
                return ok;
            }
            return ok;
        }

        /// <summary>
        /// Reads ProductCode from the product key. When the key or the value is missing, the
        /// current productCode is kept. The new value is stored in the static field, which is why
        /// callers run it before GetUninstallKey even though they ignore the return value.
        /// </summary>
        private static string GetProductCode()
        {
            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"Software\Obbenix Software\Obbenix", false);
            if (key != null)
            {
                productCode = (string)key.GetValue("ProductCode", productCode);
                key.Close();
            }
            return productCode;
        }

        /// <summary>
        /// Builds the path from the current productCode and returns null when that key does not
        /// exist; the caller owns the key and must close it.
        /// </summary>
        private static RegistryKey GetUninstallKey(bool writable)
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(string.Format(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}", productCode), writable);
        }

        /// <summary>
        /// This is the key GetProductCode reads. It returns null when absent, and opening it
        /// writable needs write access to HKLM.
        /// </summary>
        private static RegistryKey GetObbenixDataKey(bool writable)
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"Software\Obbenix Software\Obbenix", writable);
        }
        
        #endregion

        #region Public    Methods

        /// <summary>
        /// Each path is under the startup folder; RegisterAssembly skips missing files and logs
        /// failures, and the results are ignored.
        /// </summary>
        public static void RegisterAssemblies()
        {
            foreach (string asm in RegAssemblies)
            {
                RegisterAssembly(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, asm));
            }
        }

        /// <summary>
        /// Reverses RegisterAssemblies on the same paths, with missing files skipped and failures
        /// only logged.
        /// </summary>
        public static void UnregisterAssemblies()
        {
            foreach (string asm in RegAssemblies)
            {
                UnregisterAssembly(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, asm));
            }
        }

        /// <summary>
        /// GAC install and COM registration run outside the try block, because their helpers catch
        /// and log their own errors. The steps inside return false with the exception message if
        /// one throws. The SetData result is ignored, and a service that does not reach its state
        /// within 30 s does not stop the install. The agent installer is started without waiting
        /// for it.
        /// </summary>
        public static bool ObbenixInstall(out string message)
        {
            message = null;
            // install the GAC dlls for the .Net OBBENIX Applications
            if (TzTypesSettings.WithGAC)
                foreach (string asm in GacAssemblies)
                    GacInstallFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, asm));

            //register the COM dlls
            RegisterAssemblies();
            try
            {
                // Set/Do branded system settings
                SetData();
                // uninstall maybe existing windows agent
                UninstallWindowsService("OBBENIX Scan");

                // Utility is started before Server, and each is started only if it is currently
                // Stopped.
                StartStopService(true, "OBBENIX Utility", 30);

                StartStopService(true, "OBBENIX Server", 30);

                // install obbenix Agent if file exists
                if (System.IO.File.Exists(TzTypesSettings.AlmeDexPath))
                    Process.Start(TzTypesSettings.AlmeDexPath, "-install");

                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Shuts down in two passes. First it asks the three listed process kinds to exit over a
        /// named pipe and stops three services. Then it rebuilds a ten-name process list and posts
        /// quit messages, waits, and kills each process still running. SetData then saves the
        /// install date, and GAC removal and COM unregistration follow. Those last two run only
        /// when nothing in the try block threw; otherwise the method returns false with the
        /// exception message.
        /// </summary>
        public static bool ObbenixUninstall(out string message)
        {
            message = null;
            try
            {
                List<Process> list = new List<Process>();

                list.AddRange(Process.GetProcessesByName("OBBENIX Server Agent"));  // Obbenix Server Agent
                list.AddRange(Process.GetProcessesByName("OBBENIX Client"));  // Obbenix Client
                list.AddRange(Process.GetProcessesByName("OBBENIX REST Server"));  // Obbenix ReST Server

                foreach (Process proc in list)
                {
                    // The calling process is skipped so it does not close itself.
                    if (proc.Id != Process.GetCurrentProcess().Id)
                    {
                        // Is there a Pipe Listener
                        string pipeName = "ObbenixPipe" + proc.Id;
                        string message_ = Msg.TM_EXIT.ToString();
                        bool successful = false;

                        using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(pipeName))
                        {
                            bool serverFound = false;
                            try
                            {
                                // After 100 ms without a listener the connect throws and is
                                // ignored; that process is left for the second pass.
                                pipeClient.Connect(100);
                                serverFound = true;
                            }
                            catch (Exception ex)
                            { }
                            if (serverFound)
                            {
                                StreamReader reader = new StreamReader(pipeClient);
                                StreamWriter writer = new StreamWriter(pipeClient);
                                writer.WriteLine(message_);
                                writer.Flush();
                                // ReadToEnd blocks until the listener closes its end of the pipe,
                                // so the whole reply is compared at once.
                                string result = reader.ReadToEnd();
                                if (result == TzCommandError.OK.ToString())
                                    successful = true;
                            }
                        }
                        if (successful)
                        {
                            // Waits at most one second; a process still running is picked up
                            // again, because the list is rebuilt below.
                            proc.WaitForExit(1000);
                        }
                    }
                }
                StartStopService(false, "OBBENIX Utility", 30);
                StartStopService(false, "OBBENIX Server", 30);
                StartStopService(false, "OBBENIX License", 30);

                // Rebuilt after the services are stopped, so processes that have exited are
                // dropped and the remaining ones are found by name.
                list.Clear();
                list.AddRange(Process.GetProcessesByName("OBBENIX Server Agent"));     // Obbenix Server Agent
                list.AddRange(Process.GetProcessesByName("OBBENIX Client"));         // Obbenix Client
                list.AddRange(Process.GetProcessesByName("OBBENIX SQLRestore"));  // Obbenix SQLRestore
                list.AddRange(Process.GetProcessesByName("OBBENIX Update Manager")); // Obbenix Update Manager
                list.AddRange(Process.GetProcessesByName("OBBENIX XML Wizard")); // Obbenix XML Wizard
                list.AddRange(Process.GetProcessesByName("OBBENIX REST Server"));      // Obbenix ReST Server
                list.AddRange(Process.GetProcessesByName("OBBENIX Server"));          // Obbenix Server
                list.AddRange(Process.GetProcessesByName("OBBENIX Scan"));            // Obbenix Scan
                list.AddRange(Process.GetProcessesByName("OBBENIX License"));         // Obbenix License
                list.AddRange(Process.GetProcessesByName("OBBENIX Utility"));         // Obbenix Utility

                foreach (Process proc in list)
                {
                    if (proc.Id != Process.GetCurrentProcess().Id)
                    {
                        // Signal to use Win32Msg structure to do shutdown
                        foreach (ProcessThread proc_thread in proc.Threads)
                        {
                            // The REST server gets a system close command on each thread, and
                            // every other process gets WM_QUIT; the loop ends early once the
                            // process has exited.
                            if (proc.ProcessName.Contains("OBBENIX REST Server"))
                                TzUtils.PostThreadMessage(proc_thread.Id, WM_SYSCOMMAND, SYSCOMMAND_CLOSE, 0);
                            else
                                TzUtils.PostThreadMessage(proc_thread.Id, WM_QUIT, 0, 0);
                            if (proc.HasExited) break;
                        }
                        // wait a short time again
                        proc.WaitForExit(1000);

                        // Second round: WM_QUIT now goes to every process, including the REST
                        // server, in case the first message was not handled.
                        foreach (ProcessThread proc_thread in proc.Threads)
                        {
                            TzUtils.PostThreadMessage(proc_thread.Id, WM_QUIT, 0, 0);
                            if (proc.HasExited) break;
                        }
                        // After up to 1 s plus 5 s of waiting, a process that is still alive is
                        // killed.
                        if (!proc.HasExited)
                        {
                            proc.WaitForExit(5000);
                            if (!proc.HasExited)
                                proc.Kill();
                        }
                    }
                }
                // Runs after all processes are closed, so the install date is held under the
                // product key rather than under the uninstall key.
                SetData();
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }


            // Uninstall GAC dlls of this msi
            foreach (string asm in GacAssemblies)
                GacUninstallFile(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, asm));

            // Uninstall previously registered COM dlls of this msi
            UnregisterAssemblies();
            return true;
        }

        /// <summary>
        /// With startOrStop true, the service is started only if it is Stopped; with false, it is
        /// stopped from any other state. A missing service is a no-op. A wait timeout is swallowed,
        /// but errors from FindService, Start or Stop reach the caller. Status is read without
        /// Refresh, so it reflects the moment of that first read.
        /// </summary>
        static void StartStopService(bool startOrStop, string serviceName, int timeoutSec = 30)
        {
            ServiceController sc = TzServiceManager.FindService(serviceName);
            if (sc != null)
            {
                if (startOrStop)
                {
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        try { sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(timeoutSec)); } catch { }
                    }
                }
                else
                {
                    if (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        sc.Stop();
                        try { sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(timeoutSec)); }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Uninstalls the named service through a ServiceInstaller whose log goes to a time-stamped
        /// temp file. Nothing happens if the service is not found, and every exception is
        /// swallowed.
        /// </summary>
        private static void UninstallWindowsService(string serviceName)
        {
            try
            {
                if (TzServiceManager.FindService(serviceName) != null)
                {
                    ServiceInstaller serviceInstaller = new ServiceInstaller();
                    InstallContext context = new InstallContext(TzTypesSettings.GetTempFileFullPath(string.Format("ObbenixUninstall{0:yyMMddhhmmss}.log", DateTime.Now), true), null);
                    serviceInstaller.Context = context;
                    serviceInstaller.ServiceName = serviceName;
                    serviceInstaller.Uninstall(null);
                }
            }
            catch { };
        }

        /// <summary>
        /// Returns false for a missing file or a failed install, writing the exception type and
        /// stack trace to the Application event log. Callers can therefore keep looping through the
        /// list.
        /// </summary>
        public static bool GacInstallFile(string assemblyPath)
        {
            if (!System.IO.File.Exists(assemblyPath))
                return false;

            try
            {
                publish.GacInstall(assemblyPath);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Obbenix Utility",
                        "GAC Install File Exception" + Environment.NewLine + Environment.NewLine +
                        "Exception Type: " + ex.GetType().ToString() + Environment.NewLine + Environment.NewLine +
                        "Exception StackTrace: " + ex.StackTrace, EventLogEntryType.Error);
                return false;   // to continue
            }
            return true;
        }

        /// <summary>
        /// Mirror of GacInstallFile using GacRemove: false for a missing file or a logged failure.
        /// </summary>
        public static bool GacUninstallFile(string assemblyPath)
        {
            if (!System.IO.File.Exists(assemblyPath))
                return false;

            try
            {
                publish.GacRemove(assemblyPath);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Obbenix Utility",
                        "GAC Uninstall File Exception" + Environment.NewLine + Environment.NewLine +
                        "Exception Type: " + ex.GetType().ToString() + Environment.NewLine + Environment.NewLine +
                        "Exception StackTrace: " + ex.StackTrace, EventLogEntryType.Error);
                return false;   // to continue
            }
            return true;
        }

        /// <summary>
        /// COM registration through Publish, with the same missing-file and event-log handling as
        /// the GAC helpers.
        /// </summary>
        public static bool RegisterAssembly(string assemblyPath)
        {
            if (!System.IO.File.Exists(assemblyPath))
                return false;

            try
            {
                publish.RegisterAssembly(assemblyPath);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Obbenix Utility",
                        "Register Assembly Exception" + Environment.NewLine + Environment.NewLine +
                        "Exception Type: " + ex.GetType().ToString() + Environment.NewLine + Environment.NewLine +
                        "Exception StackTrace: " + ex.StackTrace, EventLogEntryType.Error);
                return false;   // to continue
            }
            return true;
        }

        /// <summary>
        /// COM unregistration, with the same missing-file and event-log handling.
        /// </summary>
        public static bool UnregisterAssembly(string assemblyPath)
        {
            if (!System.IO.File.Exists(assemblyPath))
                return false;

            try
            {
                publish.UnRegisterAssembly(assemblyPath);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Obbenix Utility",
                    "Unregister Assembly Exception" + Environment.NewLine + Environment.NewLine +
                        "Exception Type: " + ex.GetType().ToString() + Environment.NewLine + Environment.NewLine +
                        "Exception StackTrace: " + ex.StackTrace, EventLogEntryType.Error);
                return false;   // to continue
            }
            return true;
        }

        /// <summary>
        /// The wrappers below fix the action; wait defaults to true for each.
        /// </summary>
        public static bool StartObbenixService(bool withUtility, out string msg)
        {
            return DoObbenixService(DoAction.Start, withUtility, out msg);
        }

        public static bool StopObbenixService(bool withUtility, out string msg)
        {
            return DoObbenixService(DoAction.Stop, withUtility, out msg);
        }

        public static bool PauseObbenixService(bool withUtility, out string msg)
        {
            return DoObbenixService(DoAction.Pause, withUtility, out msg);
        }

        /// <summary>
        /// wait matters only when withUtility is true; false returns once the external process has
        /// started.
        /// </summary>
        public static bool RestartObbenixService(bool withUtility, out string msg, bool wait = true)
        {
            return DoObbenixService(DoAction.Restart, withUtility, out msg, wait);
        }

        /// <summary>
        /// Parses name=value pairs from the arguments and writes SetupKind and SetupType under the
        /// product key. Example: "/US", "SetupKind=Network", "SetupType=Silent" gives
        /// SetupKind=Network and SetupType=Silent, and "/US" is ignored. Both sides must be word
        /// characters, and only the first match in each item counts, so "A=b-c" stores "b". Key
        /// lookups are case-sensitive. A repeated name makes Hashtable.Add throw before the try. It
        /// returns 1 whenever the key opens, and 0 when the key is missing or writing fails.
        /// </summary>
        public static int UpdateRegValues(System.Collections.Generic.List<string> listArgs)
        {
            System.Collections.Hashtable hash = new System.Collections.Hashtable();

            //e.g.
            //  /US "SetupKind=Network" "SetupType=Silent"
            String pattern = @"(?<arg>[\w]+)=(?<value>[\w]+)";
            foreach (string item in listArgs)
            {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(item, pattern);
                if (m.Success)
                {
                    string arg = m.Groups["arg"].Value;
                    string value = m.Groups["value"].Value;
                    hash.Add(arg, value);
                }
            }
            // A name that was not given yields null, and that value is then left unchanged in the
            // registry.
            string setupKind = (string)hash["SetupKind"];
            string setupType = (string)hash["SetupType"];

            string obbenixRegKey = @"Software\Obbenix Software\Obbenix";
            try
            {
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(obbenixRegKey, true))
                {
                    if (key != null)
                    {
                        #region OBBENIX 4.5 standalone is unsupported
                        if (setupKind != null)
                        {
                            // Standalone is recorded as an empty Standalone marker value, and the
                            // stored SetupKind becomes Network instead.
                            if (TzIxtaVikHelper.EqualNoCase(setupKind,  "Standalone", false))
                            {
                                key.SetValue("Standalone", string.Empty);
                                setupKind = "Network";
                            }

                            key.SetValue("SetupKind", setupKind);
                        }
                        #endregion
                        if (setupType != null)
                        {
                            key.SetValue("SetupType", setupType);
                        }

                        key.Close();
                        return 1; //non standard exit code - old OBBENIX is 0!
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception: " + ex.Message);
            }
            return 0;
        }
        #endregion
    }

    /// <summary>
    /// Installationsdaten von Obbenix (Registry-Wert "ObbenixData"): das Installationsdatum, von dem die Demo-Tage zählen.
    /// Ohne gespeicherten Wert gilt kein Datum (DateTime.MinValue): die Demo ist dann abgelaufen.
    /// </summary>
    public class ObbenixData
    {
        /// <summary>
        /// Shared by the getter and the setter, with the invariant culture, so the stored string
        /// round-trips regardless of the machine locale.
        /// </summary>
        private const string format = "yyyyMMdd";

        /// <summary>
        /// DateTime.MinValue means no date is stored; Reset and a failed parse both produce it.
        /// </summary>
        public DateTime InstallDate { get; set; }

        /// <summary>
        /// The getter turns MinValue into "00010101". The setter accepts exactly eight yyyyMMdd
        /// digits; null or any other text gives MinValue.
        /// </summary>
        public string Value
        {
            get { return InstallDate.ToString(format, System.Globalization.CultureInfo.InvariantCulture); }
            set
            {
                DateTime dt;
                InstallDate = DateTime.TryParseExact(value, format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt) ? dt : DateTime.MinValue;
            }
        }

        public void Reset()
        {
            InstallDate = DateTime.MinValue;
        }
    }
}
