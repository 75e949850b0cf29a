/*
 * Registers the AutoMapper maps used around the synchronization preview: parsed postings to and
 * from source postings, result postings to synchronization postings, and provider postings to
 * target postings. Each map validates against its destination members, so every member of the
 * target type must receive a value.
 */
using AutoMapper;
using Obbenix.Core.Application.Providers.Postings.DTO;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Posting = Obbenix.Core.Application.Providers.Postings.DTO.Posting;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.Validate
{
    public class SyncPreviewMappingProfile : Profile
    {
        public SyncPreviewMappingProfile()
        {
            CreateMap<ParsedPosting, ISourcePosting>(MemberList.Destination);

            CreateMap<IResultPosting, SynchronizationPosting>(MemberList.Destination);

            CreateMap<ISourcePosting, ParsedPosting>(MemberList.Destination);

            // Posting here is the provider DTO named by the alias above.
            CreateMap<Posting, ITargetPosting>(MemberList.Destination);
        }
    }
}
