/*
 * Lists log files in a root directory and in its "Archives" subfolder, wrapping each bare file
 * name in a LogInfo, and reads a log's text by name. GetExistingLogs returns the root folder's
 * files. GetLogArchives returns archived files whose names start with a log's base name plus a
 * hyphen. GetLogContent uses IsArchive to choose which folder to read from.
 */
using System;
using System.IO;
using System.Linq;

namespace IxtaVik
{
    public class LocalLogRetreiver : ILogRetreiver
    {
        string _root;
        string archFolderName = "Archives";
        public LocalLogRetreiver(string rootPath)
        {
            _root = rootPath;
        }

        public LogInfo[] GetExistingLogs()
        {
            return Directory.GetFiles(_root)
                .Select( f => Path.GetFileName( f))
                .Select (f => new LogInfo(f))
                .ToArray();
        }

        public LogInfo[] GetLogArchives(LogInfo loginfo)
        {
            if (!Directory.Exists(Path.Combine(_root, archFolderName)))
                return new LogInfo[0];
            // For "app.log" the prefix is "app-", so "app-1.log" matches but "application.log"
            // does not.
            string filePrefix = Path.GetFileNameWithoutExtension(loginfo.FileName) + "-";
            return Directory.GetFiles(Path.Combine(_root, archFolderName))
                .Select(f => Path.GetFileName(f))
                .Where(f => f.StartsWith(filePrefix))
                .Select(f => new LogInfo(f))
                .ToArray();
        }

        public string GetLogContent(LogInfo logInfo)
        {
            if (!logInfo.IsArchive)
                return File.ReadAllText(Path.Combine(_root, logInfo.FileName));
            return File.ReadAllText(Path.Combine(Path.Combine(_root, archFolderName), logInfo.FileName));
        }

        public void ClearLog(LogInfo log)
        {

        }
    }
}
