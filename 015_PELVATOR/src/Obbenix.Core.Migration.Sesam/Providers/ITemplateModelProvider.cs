/*
 * Contract that supplies template model data as three sequences: banks, payment terms and VAT
 * periods.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Sesam
{
    public interface ITemplateModelProvider
    {
        IEnumerable<Bank> GetBanks();
        IEnumerable<PayTerm> GetPayTerms();
        IEnumerable<TemplateVatPeriod> GetVatPeriods();
    }
}
