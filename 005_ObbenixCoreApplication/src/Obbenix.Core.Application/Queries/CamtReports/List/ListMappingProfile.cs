/*
 * Maps the domain CamtReport to the Report DTO, copying Id into camtReportId and exempting FileId
 * from source-member validation.
 */
using AutoMapper;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Application.Queries.CamtReports.List
{
    public class ListMappingProfile : Profile
    {
        public ListMappingProfile()
        {
            CreateMap<CamtReport, Report>(MemberList.Source)
                .ForMember(r => r.camtReportId, opt => opt.MapFrom(src => src.Id))
                .ForSourceMember(r => r.FileId, opt => opt.DoNotValidate());
        }
    }
}
