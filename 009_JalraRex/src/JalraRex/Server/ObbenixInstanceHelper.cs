using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Die Instanzen des Anwendungsservers (FenvaVik-Einstellungen): auflisten, starten und stoppen.
    /// Eine Instanz läuft als eigener FenvaVik-Prozess (-server -instance=Name).
    /// </summary>
    public static class ObbenixInstanceHelper
    {
        /// <summary>
        /// Der Serverprozess der Instanz, null wenn er nicht läuft (bekannt ist der Server dieses Prozesses)
        /// </summary>
        public static Process FindProcess(this ObbenixInstance instance)
        {
            if (instance.NameIs(TzTypesSettings.ServerInstance) && TzServer.Instance != null && TzServer.Instance.IsRunning)
                return Process.GetCurrentProcess();
            return null;
        }

        public static List<ObbenixInstance> GetInstances()
        {
            return TzServerSettings.GetInstances();
        }

        /// <summary>
        /// Startet den Serverprozess der Instanz
        /// </summary>
        public static bool StartInstance(string name, out string errorMessage)
        {
            errorMessage = null;
            var instance = GetInstances().Find(i => i.NameIs(name));
            if (instance == null)
            {
                errorMessage = TzLocalization.GetEnumText(TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_EXIST);
                return false;
            }
            if (instance.FindProcess() != null)
                return true;
            string exe = Path.Combine(TzTypesSettings.AppPath, "FenvaVik.exe");
            if (!File.Exists(exe))
            {
                errorMessage = "FenvaVik not found: " + exe;
                return false;
            }
            Process.Start(exe, "-server -instance=" + instance.Name);
            return true;
        }

        /// <summary>
        /// Stoppt den Server der Instanz, wenn er in diesem Prozess läuft
        /// </summary>
        public static bool StopInstance(string name, out string errorMessage)
        {
            errorMessage = null;
            var instance = GetInstances().Find(i => i.NameIs(name));
            if (instance == null || instance.FindProcess() == null)
            {
                errorMessage = TzLocalization.GetEnumText(TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_RUNNING);
                return false;
            }
            TzServer.Instance.Stop();
            return true;
        }
    }
}
