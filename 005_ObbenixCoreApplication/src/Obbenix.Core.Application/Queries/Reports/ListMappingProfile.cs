/*
 * Maps the service-layer Report DTO to the shared Report DTO and back, using ReverseMap.
 */
using AutoMapper;
using Obbenix.Core.Common.DTO.Reports;

namespace Obbenix.Core.Application.Queries.Reports
{
    public class ListMappingProfile : Profile
    {
        public ListMappingProfile()
        {
            CreateMap<Services.Reports.DTO.Report, Report>().ReverseMap();
        }
    }
}
