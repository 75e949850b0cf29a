/*
 * Parses uploaded file bytes into postings using a template. The bytes are read twice through
 * separate MemoryStreams. First, a reader picked by file name loads them into a DataSet, which is
 * serialized as XML with schema into the result and serves to build a default template when none
 * is supplied or stored. Then the posting parser reads the bytes again with the resolved template,
 * and AutoMapper converts its postings into ParsedPosting objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.ParseFile
{
    public class ParseFileQuery : IParseFileQuery
    {
        private readonly IPostingParser _postingParser;
        private readonly IMapper _mapper;
        private readonly IDataReaderSelector _dataReaderSelector;
        private readonly IAccountRepository _accountRepository;

        public ParseFileQuery(
            IPostingParser postingParser,
            IDataReaderSelector dataReaderSelector,
            IAccountRepository accountRepository,
            IMapper mapper)
        {
            _postingParser = postingParser ?? throw new ArgumentNullException(nameof(postingParser));
            _dataReaderSelector = dataReaderSelector ?? throw new ArgumentNullException(nameof(dataReaderSelector));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _accountRepository = accountRepository ?? throw new ArgumentNullException(nameof(accountRepository));
        }

        public async Task<ParsingResult> Parse(string accountCode, Template template, string fileName, byte[] fileData, CancellationToken cancellationToken)
        {
            ParsingResult result = new ParsingResult();

            using (MemoryStream stream = new MemoryStream(fileData))
            {
                var rdr = _dataReaderSelector.GetFileDataReader(fileName);
                using (var ds = rdr.ReadData(stream))
                using (StringWriter writer = new StringWriter())
                {
                    ds.WriteXml(writer, System.Data.XmlWriteMode.WriteSchema);
                    result.Dataset = writer.ToString();

                    // Template precedence is the caller's argument, then the one stored for the
                    // account, then a default built from the DataSet. That is why this check runs
                    // while ds is still open.
                    if (template == null)
                    {
                        template = await _accountRepository.GetTemplate(accountCode, cancellationToken);
                        if (template == null)
                            template = TemplateHelper.CreateDefaultTemplateMapping(ds);
                    }
                }
            }

            result.Template = template;

            // A fresh stream is needed because the first one was disposed at the end of its using
            // block.
            using (MemoryStream stream = new MemoryStream(fileData))
            {
                IEnumerable<IPosting> postings = _postingParser.Parse(fileName, template, stream);
                result.Postings = _mapper.Map<IList<ParsedPosting>>(postings);
            }

            return result;
        }
    }
}
