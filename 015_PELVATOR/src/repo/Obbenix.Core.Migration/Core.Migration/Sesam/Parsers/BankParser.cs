using System.Collections.Generic;
using System.Linq;
using System.Threading;

using LORRADEX;

using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class BankParser : IBankParser, ISesamDataParser
    {
        // Import step          : Mandant.GetBankstamms, template as fallback
        // Transform step       : BankAccountParser(IBankParser bankParser, ICoaParser coaParser)
        // Where it ends up     : BankAccount.Bank

        private readonly IAlibabaMandant _mandant;

        private readonly ITemplateModelProvider _templateModelProvider;

        private IDictionary<string, Bank> _banks = new Dictionary<string, Bank>();

        public BankParser(IAlibabaMandant mandant, ITemplateModelProvider templateModel)
        {
            _mandant = mandant;
            _templateModelProvider = templateModel;
        }

        /// <summary>
        /// Gets a matching <see cref="Bank">bank</see> by (unique) <paramref name="code">bank code</paramref>. 
        /// If no bank with that code is known yet, a new one is created and kept.
        /// </summary>
        /// <param name="code">The bank code.</param>
        /// <returns> <see cref="Bank"/> entry that matches the provided <paramref name="code"/> or <see langword="null"/> if the code is empty.</returns>
        public Bank GetByCode(string code) => string.IsNullOrWhiteSpace(code) ? null : 
                                                                                _banks.GetOrAdd(code, () => new Bank(code, code, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));

        /// <summary>
        /// Produces a bunch of banks that have been queried from the Sesam database.
        /// </summary>
        /// <returns>The banks, in transferable format.</returns>
        public IEnumerable<Bank> GetModel(ICountryParser countryParser)
            => _banks.Values.Select(b => { b.Country = countryParser.GetByCode(string.Empty); return b; });

        public void Parse(CancellationToken cancellationToken)
        {
            try
            {
                _banks = _mandant.GetBankstamms()
                                .Where(b => !string.IsNullOrEmpty(b.BankId))
                                .ToDictionary(b => b.BankId,
                                              b => Map(b));
            }
            catch 
            {
                _banks = _templateModelProvider.GetBanks()
                                                .ToDictionary(b => b.Code) ?? new Dictionary<string, Bank>();
            }
        }

        private Bank Map(IAlibabaBankstamm b)
        {
            string bankNr = string.Empty;
            string address = b.Text4;
            string bic = b.Swift;

            int index = address.IndexOf(' ');

            if (index > 1
                && address.ToCharArray(0, index).All(c => char.IsNumber(c)))
            {
                bankNr = address.Substring(0, index);
                address = address.Remove(0, index + 1);
            }

            return new Bank(b.BankId,
                            b.Text1,
                            b.Text2,
                            b.Text3,
                            address,
                            b.BankKonto,
                            bic,
                            bankNr
                            );
        }
    }
}
