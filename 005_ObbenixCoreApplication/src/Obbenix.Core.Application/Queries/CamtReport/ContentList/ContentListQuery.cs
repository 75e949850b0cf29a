/*
 * Returns the text of the requested report files. The repository resolves report ids to records,
 * and each record's FileId is opened through the file server. The whole file is then read as text
 * with the default file encoding. Files are read one after another, and each stream is closed
 * before the next one opens.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Server;
using Obbenix.Core.Server.DocumentService;
using Obbenix.Core.Server.Domain.CamtReports;

namespace Obbenix.Core.Application.Queries.CamtReport.ContentList
{
    public class ContentListQuery : IContentListQuery
    {
        private readonly ICamtReportRepository _repository;
        private readonly IFileServer _fileServer;

        public ContentListQuery(ICamtReportRepository repository, IFileServer fileServer)
        {
            _repository = repository ?? throw new System.ArgumentNullException(nameof(repository));
            _fileServer = fileServer ?? throw new System.ArgumentNullException(nameof(fileServer));
        }

        public async Task<ContentListResult> GetContent(int[] reportIds, CancellationToken cancellationToken)
        {
            // Results follow the order in which the repository returns records, with one entry per
            // returned record.
            var reportRecords = await _repository.GetByIds(reportIds, cancellationToken);
            var reportContents = new List<ReportContent>();

            foreach (var reportRecord in reportRecords)
            {
                // Disposing the reader also closes the stream. An exception from any fetch or read
                // ends the call with no partial result.
                using (var stream = await _fileServer.GetFileStreamAsync(reportRecord.FileId, cancellationToken))
                {
                    using (var reader = new StreamReader(stream, Constant.DEFAULT_FILE_ENCODING))
                    {
                        reportContents.Add(new ReportContent
                        {
                            ReportId = reportRecord.Id,
                            Content = await reader.ReadToEndAsync()
                        });
                    }
                }
            }

            return new ContentListResult
            {
                ReportContents = reportContents
            };
        }

    }
}
