/*
 * Stores text content as the file for an existing report, identified by Guid, by forwarding the
 * call to the report manager. The manager's task is returned without being awaited. The
 * constructor throws an ArgumentNullException if either the manager or the mapper is null.
 */
using AutoMapper;
using Obbenix.Core.Application.Services.Reports;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.Reports.SaveFile
{
    public class SaveReportFileUseCase : ISaveReportFileUseCase
    {
        private readonly IMapper _mapper;
        private readonly IReportManager _reportManager;

        public SaveReportFileUseCase(IReportManager reportManager, IMapper mapper)
        {
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _reportManager = reportManager ?? throw new ArgumentNullException(nameof(reportManager));
        }

        public Task SaveReportFile(Guid reportId, string content, CancellationToken cancellationToken)
        {
            return _reportManager.SaveReportFile(reportId, content, cancellationToken);
        }
    }
}
