/*
 * Configures AutoMapper to map the CamtReport DTO to the data-model CamtReport and back, with the
 * DTO's Id mapped to CamtReportId.
 */
using AutoMapper;

namespace Obbenix.Core.Data
{
    using Obbenix.Core.Data.Model;

    public class CamtReportProfile : Profile
    {

        public CamtReportProfile()
        {
            // MemberList.Source makes configuration validation check that every DTO member is
            // mapped, rather than every entity member.
            this.CreateMap<Server.Domain.CamtReports.DTO.CamtReport, CamtReport>(MemberList.Source)
                .ForMember(c => c.CamtReportId, opt => { opt.MapFrom(src => src.Id); })
                .ReverseMap();
        }
    }
}
