/*
 * Parses an uploaded accounting file into postings for a MediatR `ParseQuery`, and registers the
 * AutoMapper maps the result needs. The handler works in two passes over the same bytes. First it
 * reads them into a `DataSet` with the reader chosen for the file name, stores that data set as
 * XML and settles which template applies. Then the posting parser reads the bytes again with that
 * template, and its postings are mapped to `ParsedPosting` DTOs. The template is written back onto
 * the request, so the result shows whichever template was finally used.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Messages.Accounting.Synchronization;
using Obbenix.Core.Server.Domain.Accounting.Synchronization;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing;

namespace Obbenix.Core.Server.Features.AccountSynchronization
{
    public class ParseMappingProfile : Profile
    {
        public ParseMappingProfile()
        {
            // `MemberList.Source` makes configuration validation require that every `IPosting`
            // member has a destination.
            this.CreateMap<IPosting, ParsedPosting>(MemberList.Source);

            CreateMap<IPosting, ParsingResult>(MemberList.Source);
        }

        public class ParseQueryHandler : IRequestHandler<ParseQuery, ParsingResult>
        {
            private readonly IPostingParser _postingParser;
            private readonly IMapper _mapper;
            private readonly IDataReaderSelector _dataReaderSelector;
            private readonly Domain.Accounting.IAccountRepository _accountRepository;

            public ParseQueryHandler(IPostingParser postingParser, IDataReaderSelector dataReaderSelector, Domain.Accounting.IAccountRepository accountRepository, IMapper mapper)
            {
                _postingParser = postingParser ?? throw new ArgumentNullException(nameof(postingParser));
                _dataReaderSelector = dataReaderSelector ?? throw new ArgumentNullException(nameof(dataReaderSelector));
                _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
                _accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
            }

            public async Task<ParsingResult> Handle(ParseQuery request, CancellationToken cancellationToken)
            {
                var results = new ParsingResult();

                // Fresh streams over the same bytes are made here and for parsing, so each read
                // starts at position zero.
                using (var ms = new System.IO.MemoryStream(request.FileData))
                {
                    var reader = _dataReaderSelector.GetFileDataReader(request.FileName);
                    using (var ds = reader.ReadData(ms))
                    {
                        using (var sw = new System.IO.StringWriter())
                        {
                            // `WriteSchema` keeps column names and types in the XML, so the string
                            // can be loaded back into a typed data set.
                            ds.WriteXml(sw, System.Data.XmlWriteMode.WriteSchema);
                            results.Dataset = sw.ToString();
                        }
                        
                        // Template fallback order: the one sent with the request, then the one
                        // stored for the account, then a default built from the data set's
                        // columns.
                        if (request.Template == null)
                        {
                            request.Template = await _accountRepository.GetTemplate(request.AccountCode, cancellationToken);
                            if (request.Template == null)
                            {
                                // This call runs while `ds` is still open, because the default
                                // template is derived from it.
                                request.Template = Common.Helpers.TemplateHelper.CreateDefaultTemplateMapping(ds);
                            }
                        }
                    }
                }

                results.Template = request.Template;

                using (var ms = new System.IO.MemoryStream(request.FileData))
                {
                    var posts = _postingParser.Parse(request.FileName, request.Template, ms);
                    // Each element goes through the `IPosting` to `ParsedPosting` map registered
                    // above.
                    results.Postings = _mapper.Map<IList<ParsedPosting>>(posts);
                }

                return results;
            }
        }
    }
}
