/*
 * Describes a log file by name, size as a long, last write time string and an active flag.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LogFileInfoContract{
        public string LogFileName;
        public long FileSize;
        public string LastWriteTime;
        public bool Active;
    }
}
