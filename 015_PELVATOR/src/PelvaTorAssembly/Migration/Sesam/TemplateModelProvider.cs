using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Core.Migration.Sesam.DataRetreivers;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam
{
    /// <summary>
    /// Provider that returns all template models.
    /// </summary>
    public class TemplateModelProvider : ITemplateModelProvider
    {
        private Guid _templateClientGuid;
        private IQueryManager _manager;

        private BankRetreiver _bankRetreiver;
        private PayTermRetreiver _payTermRetreiver;
        private VatPeriodRetreiver _vatPeriodRetreiver;

        /// <summary>
        /// Initializes a new instance of <see cref="TemplateModelProvider"/>.
        /// </summary>
        /// <param name="templateClientGuid"> The unique id of the template-client. </param>
        /// <param name="manager"> The <see cref="IQueryManager"/> to execute queries. </param>
        public TemplateModelProvider(IQueryManager manager, Guid templateClientGuid)
        {
            _manager = manager;
            _templateClientGuid = templateClientGuid;

            _bankRetreiver = new BankRetreiver(_manager);
            _payTermRetreiver = new PayTermRetreiver(_manager);
            _vatPeriodRetreiver = new VatPeriodRetreiver(_manager);
        }

        /// <summary>
        /// Gets the found <see cref="Bank">banks</see>.
        /// </summary>
        public IEnumerable<Bank> GetBanks()
        {
            if(_templateClientGuid != Guid.Empty)
            {
                return _bankRetreiver.GetData(_templateClientGuid);
            }
            else
            {
                return Enumerable.Empty<Bank>();
            } 
        }

        /// <summary>
        /// Gets the found <see cref="PayTerm">paytems</see>.
        /// </summary>
        public IEnumerable<PayTerm> GetPayTerms()
        {
            if (_templateClientGuid != Guid.Empty)
            {
                return _payTermRetreiver.GetData(_templateClientGuid);
            }
            else
            {
                return Enumerable.Empty<PayTerm>();
            } 
        }

        /// <summary>
        /// Gets the found <see cref="TemplateVatPeriod">vat periods</see>.
        /// </summary>
        public IEnumerable<TemplateVatPeriod> GetVatPeriods()
        {
            if (_templateClientGuid != Guid.Empty)
            {
                return _vatPeriodRetreiver.GetData(_templateClientGuid);
            }
            else
            {
                return Enumerable.Empty<TemplateVatPeriod>();
            }
        }
    }
}
