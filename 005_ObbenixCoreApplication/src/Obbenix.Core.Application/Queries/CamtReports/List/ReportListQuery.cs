/*
 * Lists stored CAMT reports that match a filter, each with its file content. The filter's fields
 * are passed one by one to the repository. Each returned report is mapped to a Report DTO through
 * ListMappingProfile. Its file is then read from the file server as text with the default file
 * encoding and placed in Content. Files are read sequentially, one stream at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Application.Queries.CamtReports.List
{
    public class ReportListQuery : IReportListQuery
    {
        private readonly IMapper _mapper;

        private readonly IFileServer _fileServer;

        private readonly ICamtReportRepository _reportRepository;

        public ReportListQuery(IFileServer fileServer, ICamtReportRepository reportRepository, IMapper mapper)
        {
            _fileServer = fileServer ?? throw new ArgumentNullException(nameof(fileServer));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _reportRepository = reportRepository ?? throw new ArgumentNullException(nameof(reportRepository));
        }

        /// <summary>
        /// The whole filter, including ReportIds, is passed to the repository, so all filtering
        /// happens there; nothing is filtered afterwards in memory.
        /// </summary>
        public async Task<ListResult> GetReports(ReportFilter reportFilter, CancellationToken cancellationToken)
        {
            IEnumerable<CamtReport> domainReports = await _reportRepository.GetReports(
                reportFilter.BankAccountNumber,
                reportFilter.IBAN,
                reportFilter.AltIBAN,
                reportFilter.DateFrom,
                reportFilter.DateUntil,
                reportFilter.Type,
                reportFilter.ReportIds,
                cancellationToken);

            List<Report> reportList = new List<Report>();

            foreach (CamtReport domainItem in domainReports)
            {
                // The mapping fills the report fields and camtReportId; Content is set separately
                // from the file below.
                Report item = _mapper.Map<Report>(domainItem);

                // FileId is exempted from validation in the mapping profile, and here it is used
                // only to locate the stored file.
                using (Stream stream = await _fileServer.GetFileStreamAsync(domainItem.FileId, cancellationToken))
                using (StreamReader reader = new StreamReader(stream, Constant.DEFAULT_FILE_ENCODING))
                {
                    item.Content = await reader.ReadToEndAsync();
                }

                reportList.Add(item);
            }

            return new ListResult()
            {
                Reports = reportList
            };
        }
    }
}
