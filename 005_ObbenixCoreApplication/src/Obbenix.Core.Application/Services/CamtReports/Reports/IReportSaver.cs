/*
 * Declares two overloads that save report content given as a string, with an optional auto-process
 * flag, and return an int array.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Services.CamtReports.Reports
{
    public interface IReportSaver
    {
        /// <summary>
        /// This overload takes explicit CAMT parsing settings, while the other overload takes none.
        /// </summary>
        Task<int[]> Save(string content, bool autoProcess, CamtParsingSettings camtParsingSettings, CancellationToken cancellationToken);

        // ohne eigene Leseeinstellungen (automatischer Abruf)
        Task<int[]> Save(string content, bool autoProcess, CancellationToken cancellationToken);
    }
}
