/*
 * Sets up a dedicated NLog logger named "Importer" and, once per process in the static
 * constructor, points the configured import file target at the service's log directory. After
 * that, LogInfo and LogError pass messages and format arguments straight to that logger.
 */
using System.IO;
using NLog;
using IxtaVik;
using NLog.Config;
using NLog.Targets;

namespace JalraRex
{
    public class TzImportLogger
    {
        protected static NLog.Logger m_logger;

        static TzImportLogger()
        {
            m_logger = NLog.LogManager.GetLogger("Importer");

            NLog.Config.LoggingConfiguration oConfig = NLog.LogManager.Configuration;
            // The NLog configuration must define a FileTarget under exactly this name for the
            // paths below to be set.
            FileTarget fileTarget = oConfig.FindTargetByName("imortLogFile") as FileTarget;

            fileTarget.FileName = Path.Combine(IxtaVik.TzTypesSettings.LogDirectory, "ObbenixImport.log");
            // NLog fills {####} with a zero-padded archive sequence number, giving names such as
            // ObbenixImport-0001.log.
            fileTarget.ArchiveFileName = Path.Combine(IxtaVik.TzTypesSettings.LogDirectory, "ObbenixImport-{####}.log");
        }

        internal static void LogInfo(string message, params object[] args)
        {
            m_logger.Info(message, args);
        }

        internal static void LogError(string message, params object[] args)
        {
            m_logger.Error(message, args);
        }

    }
}
