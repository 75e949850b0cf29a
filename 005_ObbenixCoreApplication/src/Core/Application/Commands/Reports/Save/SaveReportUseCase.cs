/*
 * Saves a report in three steps: map the public DTO to the services-layer report, hand it to the
 * report manager, and map the manager's result back to the public DTO type.
 */
using AutoMapper;
using Obbenix.Core.Application.Services.Reports;
using Obbenix.Core.Common.DTO.Reports;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.Reports.Save
{
    using Services = Obbenix.Core.Application.Services.Reports.DTO;

    public class SaveReportUseCase : ISaveReportUseCase
    {
        private readonly IMapper _mapper;
        private readonly IReportManager _reportManager;

        public SaveReportUseCase(IReportManager reportManager, IMapper mapper)
        {
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _reportManager = reportManager ?? throw new ArgumentNullException(nameof(reportManager));
        }

        public async Task<Report?> SaveReport(Report report, CancellationToken cancellationToken)
        {
            // The Services alias points at the services DTO namespace. Services.Report and Report
            // are therefore distinct types, connected only by the AutoMapper mapping
            // configuration.
            Services.Report? result = await _reportManager.SaveReport(_mapper.Map<Services.Report>(report), cancellationToken);

            // The manager's result is nullable. AutoMapper by default maps a null source to null,
            // which matches the nullable return type.
            return _mapper.Map<Report>(result);
        }
    }
}
