/*
 * Contract for reporting info, warnings and errors. It has flags for whether errors or warnings
 * occurred and methods to clear or save the log.
 */
using System;

namespace Obbenix.Core.Migration.Abstractions
{
    public interface IView
    {
        bool HasErrors { get; }
        bool HasWarnings { get; }

        void ShowInfo(string caption, string message, object infoObject = null);
        void ShowError(string caption, string message, Exception exception = null);
        void ShowWarning(string caption, string message);
        void ClearLog();
        void SaveLog(string logPath);
    }
}
