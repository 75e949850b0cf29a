/*
 * Deletes a report identified by a Guid by delegating to the report manager. Both the manager and
 * the mapper must be non-null, or the constructor throws an ArgumentNullException.
 */
using AutoMapper;
using Obbenix.Core.Application.Services.Reports;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.Reports.Delete
{
    public class DeleteReportUseCase : IDeleteReportUseCase
    {
        private readonly IMapper _mapper;
        private readonly IReportManager _reportManager;

        public DeleteReportUseCase(IReportManager reportManager, IMapper mapper)
        {
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _reportManager = reportManager ?? throw new ArgumentNullException(nameof(reportManager));
        }

        /// <summary>
        /// Returns the manager's task directly instead of awaiting it. Any exception therefore
        /// appears when the caller awaits the returned task.
        /// </summary>
        public Task DeleteReport(Guid id, CancellationToken cancellationToken)
        {
            return _reportManager.DeleteReport(id, cancellationToken);
        }
    }
}
