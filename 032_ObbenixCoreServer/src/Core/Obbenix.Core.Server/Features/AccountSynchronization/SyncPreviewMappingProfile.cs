/*
 * Registers AutoMapper maps between parsed postings and the source, result and target postings of
 * account synchronization. All except the first are checked against destination members.
 * Transaction postings become target postings with VAT folded into the amounts and the debit side
 * reversed.
 */
using AutoMapper;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Obbenix.Core.Server.Domain.Transactions.Entities;

namespace Obbenix.Core.Server.Features.AccountSynchronization
{
    public class SyncPreviewMappingProfile : Profile
    {
        public SyncPreviewMappingProfile()
        {
            CreateMap<ParsedPosting, ISourcePosting>(MemberList.Destination);

            CreateMap<IResultPosting, SynchronizationPosting>(MemberList.Destination);

            CreateMap<ISourcePosting, ParsedPosting>(MemberList.Destination);

            // When VAT is booked to a different account, it is added to the amount; for example,
            // Amount 100 plus VatAmount 25 gives 125. When the accounts are the same, the amount
            // stays 100.
            CreateMap<Domain.Transactions.DTO.Posting, ITargetPosting>(MemberList.Destination)
                .ForMember(t => t.Amount,
                    opt => opt.MapFrom(src => src.VatAccountCode != src.AccountCode ? src.Amount + src.VatAmount : src.Amount))
                .ForMember(t => t.FcAmount,
                    opt => opt.MapFrom(src => src.VatAccountCode != src.AccountCode ? src.FcAmount + src.VatFcAmount : src.FcAmount))
                .ForMember(t => t.IsDebit, opt => opt.MapFrom(src => !src.IsDebit));
        }
    }
}
