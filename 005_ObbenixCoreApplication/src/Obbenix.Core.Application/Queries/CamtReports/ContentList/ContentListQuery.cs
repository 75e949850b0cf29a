/*
 * Returns the raw text of stored CAMT reports picked by id. The repository resolves the ids to
 * reports. Then each report's file is opened on the file server and read fully with the default
 * file encoding. Each read is paired with its report id. Files are read one after another, and
 * each stream and reader is disposed before the next file is opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Queries.CamtReports.ContentList
{
    public class ContentListQuery : IContentListQuery
    {
        /// <summary>
        /// Provides ability to interact with repository level
        /// </summary>
        private readonly ICamtReportRepository _repository;

        /// <summary>
        /// Interface for working with file repository.
        /// </summary>
        private readonly IFileServer _fileServer;

        public ContentListQuery(ICamtReportRepository repository, IFileServer fileServer)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _fileServer = fileServer ?? throw new ArgumentNullException(nameof(fileServer));
        }

        /// <summary>
        /// The result keeps the order in which the repository returns reports, not the order of
        /// reportIds.
        /// </summary>
        public async Task<ContentListResult> GetContent(int[] reportIds, CancellationToken cancellationToken)
        {
            var domainReports = await _repository.GetByIds(reportIds, cancellationToken);

            List<ReportContent> result = new List<ReportContent>();

            foreach (var report in domainReports)
            {
                // The reader owns nothing beyond this block; both the stream and the reader are
                // disposed when the content has been read, even if reading throws.
                using (Stream stream = await _fileServer.GetFileStreamAsync(report.FileId, cancellationToken))
                using (StreamReader reader = new StreamReader(stream, Constant.DEFAULT_FILE_ENCODING))
                {
                    result.Add(new ReportContent { ReportId = report.Id, Content = await reader.ReadToEndAsync() });
                }
            }

            return new ContentListResult
            {
                ReportContents = result
            };
        }
    }
}
