/*
 * Validates parsed postings by running them through the synchronization preview for one money
 * account. The postings are mapped to source postings, the VAT flag is taken from client settings,
 * the preview provider returns result postings, and those are mapped back to
 * SynchronizationPosting. It relies on the maps in SyncPreviewMappingProfile for both directions.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers;
using Obbenix.Core.Application.Providers.ClientInfos;
using Obbenix.Core.Application.Services.Accounting.Synchronization;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.Validate
{
    public class ValidateQuery : IValidateQuery
    {
        private readonly ISyncPreviewProvider _syncPreviewProvider;

        private readonly IMapper _mapper;

        private IClientInfosProvider _clientInfosProvider;
        private IClientConfigProvider _clientConfigProvider;

        public ValidateQuery(ISyncPreviewProvider syncPreviewProvider, IClientInfosProvider clientInfosProvider,IClientConfigProvider clientConfigProvider, IMapper mapper)
        {
            _syncPreviewProvider = syncPreviewProvider ?? throw new ArgumentNullException(nameof(syncPreviewProvider));
            _clientInfosProvider = clientInfosProvider;
            _clientConfigProvider = clientConfigProvider;
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        /// <summary>
        /// See <see cref="IValidateQuery"/>
        /// </summary>
        /// <param name="moneyAccountCode"></param>
        /// <param name="postings"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<IList<SynchronizationPosting>> Validate(
            string moneyAccountCode,
            IEnumerable<ParsedPosting> postings,
            CancellationToken cancellationToken)
        {
            // Empty input returns an empty list at once, so no provider or mapper is called.
            if (postings.Count() == 0)
            {
                return new List<SynchronizationPosting>();
            }

            // Uses the ParsedPosting to ISourcePosting map; the destination is an interface type.
            IEnumerable<ISourcePosting> sourcePostings = _mapper.Map<IEnumerable<ISourcePosting>>(postings);

            // The client config's AutoresolveVat wins whenever it is set. Because ?? evaluates its
            // right side only when the left is null, client info is fetched only in that case.
            // Example: AutoresolveVat false gives false even when IsVatRequired is true;
            // AutoresolveVat null with IsVatRequired true gives true.
            bool isVatRequired = (await _clientConfigProvider.Get(cancellationToken)).AutoresolveVat ?? (await _clientInfosProvider.Get(cancellationToken)).IsVatRequired;   

            IEnumerable<IResultPosting> syncPostingsResult = await _syncPreviewProvider.GetSyncPreview(moneyAccountCode, true, isVatRequired, sourcePostings, cancellationToken)
                .ConfigureAwait(false);

            // The IResultPosting to SynchronizationPosting map turns the preview into the returned
            // list.
            return _mapper.Map<IList<SynchronizationPosting>>(syncPostingsResult);
        }
    }
}
