/*
 * Adapts an Account to IVatLinkedItem, so that a VAT rate chosen for a given date can be written
 * back onto that account.
 */
using Obbenix.Core.Migration.Model.Vats;
using Obbenix.Core.Migration.Sesam.Parsers;
using System;

namespace Obbenix.Core.Migration.Model.Coas
{
    public class AccountVatLinkedItem : IVatLinkedItem
    {
        private DateTime _date;
        private Account _account;

        public AccountVatLinkedItem(Account account, DateTime date)
        {
            _account = account;
            _date = date;
        }

        public DateTime Date => _date;

        public void SetVatRate(VatRate vatRate)
        {
            // A null rate is allowed and clears the account's Vat instead of throwing.
            _account.Vat = vatRate?.Vat;
        }
    }
}
