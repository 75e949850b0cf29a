/*
 * Configures AutoMapper to map stored CamtReport entities to Report messages.
 */
using AutoMapper;
using Obbenix.Core.Common.Messages.CamtReports;
using Obbenix.Core.Data.Model;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class ListMappingProfile : Profile
    {
        public ListMappingProfile()
        {
            // MemberList.Source makes configuration validation demand a destination for every
            // source member, except CamtReportId and FileId.
            CreateMap<CamtReport, Report>(MemberList.Source)
                .ForSourceMember(r => r.CamtReportId, opt => opt.DoNotValidate())
                .ForSourceMember(r => r.FileId, opt => opt.DoNotValidate());
        }
    }
}
