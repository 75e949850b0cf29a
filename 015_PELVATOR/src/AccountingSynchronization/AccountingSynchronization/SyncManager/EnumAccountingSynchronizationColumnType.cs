/*
 * Enumerates column types, every member but none tagged with a TzLocalizationString key equal to
 * its own name. The real columns run from 0 to 13 without gaps. none sits at -1, outside that
 * range, and is the only member that passes a single argument; all the others pass true as the
 * second.
 */
using IxtaVik;

namespace AccountingSynchronization {
    public enum AccountingSynchronizationColumnType {
        [TzLocalizationString("")]
        none = -1,
        [TzLocalizationString("date",true)]
        date = 0,

        [TzLocalizationString("text", true)]
        text = 1,

        [TzLocalizationString("account", true)]
        account = 2,

        [TzLocalizationString("vat", true)]
        vat = 3,

        [TzLocalizationString("debit", true)]
        debit = 4,

        [TzLocalizationString("credit", true)]
        credit = 5,

        [TzLocalizationString("amount", true)]
        amount = 6,

        [TzLocalizationString("fcAmount", true)]
        fcAmount = 7,

        [TzLocalizationString("currency", true)]
        currency = 8,

        [TzLocalizationString("balance", true)]
        balance = 9,

        [TzLocalizationString("fcDebit", true)]
        fcDebit = 10,

        [TzLocalizationString("fcCredit", true)]
        fcCredit = 11,

        [TzLocalizationString("fcBalance", true)]
        fcBalance = 12,

        [TzLocalizationString("exchangeRate", true)]
        exchangeRate = 13,
    }
}
