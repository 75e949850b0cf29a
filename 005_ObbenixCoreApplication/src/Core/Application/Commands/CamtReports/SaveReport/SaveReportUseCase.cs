/*
 * Saves raw CAMT content through the report saver and wraps the returned report ids in a result
 * object. The content, the auto-resolve switch and the parsing settings reach the saver unchanged.
 * Whether anything was created is derived only from the length of the returned array.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.CamtReports.Reports;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Commands.CamtReports.SaveReport
{
    public class SaveReportResult
    {
        public int[] ReportIds { get; set; }
        /// <summary>
        /// True only when at least one report id came back.
        /// </summary>
        public bool Created { get; set; }
    }

    public class SaveReportUseCase : ISaveReportUseCase
    {
        private readonly IReportSaver _reportSaver;

        public SaveReportUseCase(IReportSaver reportSaver)
        {
            _reportSaver = reportSaver ?? throw new ArgumentNullException(nameof(reportSaver));
        }

        public async Task<SaveReportResult> Execute(
            string content,
            bool autoResolve,
            CamtParsingSettings camtParsingSettings,
            CancellationToken cancellationToken)
        {
            var result = await _reportSaver.Save(
                content,
                autoResolve,
                camtParsingSettings,
                cancellationToken);

            // The expression result?.Length > 0 is false when result is null, because the lifted
            // comparison on a null int gives false. It is also false for an empty array. For
            // example, [5, 6] gives Created = true, and null gives ReportIds = null with Created =
            // false.
            return new SaveReportResult()
            {
                ReportIds = result,
                Created = result?.Length > 0
            };
        }
    }
}
