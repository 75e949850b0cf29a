/*
 * Registers an AutoMapper map from IPosting to ParsedPosting; MemberList.Source makes
 * configuration validation require that every IPosting member lands on a destination member.
 */
using AutoMapper;
using Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.ParseFile
{
    public class ParseMappingProfile : Profile
    {
        public ParseMappingProfile()
        {
            CreateMap<IPosting, ParsedPosting>(MemberList.Source);
        }
    }
}
