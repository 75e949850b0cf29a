/*
 * Loads the mandant's payment terms into a case-insensitive table keyed by code and answers code
 * lookups for the debtor or creditor side. A lookup tries the exact code first, then the parsed
 * term flagged as that side's default, then the template model's default. A template default is
 * added to the table, so GetModel returns it too. Parse replaces the whole table, so terms added
 * by earlier lookups are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Sesam.Parsers.Vats;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class PayTermParser : IPayTermParser, ISesamDataParser
    {
        private readonly IAlibabaMandant _mandant;
        private readonly ITemplateModelProvider _templateModelProvider;
        private IDictionary<string, PayTerm> _payTerms = new Dictionary<string, PayTerm>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Loaded from the template provider the first time it is needed and kept for later
        /// lookups.
        /// </summary>
        private IEnumerable<PayTerm> _templatePayTerms;

        public PayTermParser(IAlibabaMandant mandant, ITemplateModelProvider templateModel)
        {
            _mandant = mandant;
            _templateModelProvider = templateModel;
        }

        public PayTerm GetByCode(string code, bool forDebtor)
        {
            // A null code throws here, as Dictionary does for null keys.
            if (_payTerms.TryGetValue(code, out var payTerm))
            {
                return payTerm;
            }

            // try get default pay term
            var defaultPayTerm = _payTerms.Values.SingleOrDefault(p => forDebtor ? p.DebtorDefault : p.CreditorDefault);
            // if default pay term was found then return pay term else return from template model
            if (defaultPayTerm != null)
            {
                return defaultPayTerm;
            }
            
            if (_templatePayTerms == null)
            {
                _templatePayTerms = _templateModelProvider.GetPayTerms();
            }

            // SingleOrDefault throws when more than one template term is flagged for the same
            // side, so at most one default per side is expected.
            var templatePayTerm = _templatePayTerms.SingleOrDefault(p => forDebtor ? p.DebtorDefault : p.CreditorDefault);
            if (templatePayTerm != null)
            {
                // When the table already holds a term with the template default's code, that entry
                // is returned and the template term is not stored.
                if (_payTerms.ContainsKey(templatePayTerm.Code))
                {
                    return _payTerms[templatePayTerm.Code];
                }

                _payTerms[templatePayTerm.Code] = templatePayTerm;

                return templatePayTerm;
            }
            
            return null;
        }

        public IEnumerable<PayTerm> GetModel()
        {
            return _payTerms.Values;
        }

        public void Parse(CancellationToken cancellationToken)
        {
            _payTerms = _mandant.GetZahlbeds()
                .Where(zahlbed => !string.IsNullOrEmpty(zahlbed.ID))
                .Select(zahlbed =>
                {
                    var payTerm = Map(zahlbed);
                    // Reads discount slots 1 and 2. For example, Skonto 0.02 with 10 days becomes
                    // a 2 percent discount for 10 days, and a slot with zero days is skipped.
                    for (var index = 1; index < 3; index++)
                    {
                        var discount = 100m * (decimal) zahlbed.Skonto(index);
                        var days = zahlbed.Tage(index);
                        if (days != 0)
                        {
                            payTerm.Details.Add(new PayTermDetail(discount, days));
                        }
                    }

                    return payTerm;
                })
                .ToDictionary(p => p.Code, p => p, StringComparer.OrdinalIgnoreCase);
        }

        private PayTerm Map(IAlibabaZahlbed zahlbed)
        {
            return new PayTerm(zahlbed.ID, zahlbed.Text, zahlbed.TageNetto, null, false, false);
        }
    }
}
