/*
 * Attaches creditor data to parties during the creditor PK pass. It maps source payment codes to
 * payment types. For each record, it fixes up bank-based payment methods and then builds the
 * Creditor with its pay term and contra account.
 */
using ATM;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Sesam.Parsers.Parties;
using IxtaVik;
using PayMethod = Obbenix.Core.Migration.Model.Parties.PayMethod;
using Person = Obbenix.Core.Migration.Model.Parties.Person;

namespace Obbenix.Core.Migration.Sesam.Parsers.Parties
{
    public class PkCreditorParser : PkParser
    {
       

        protected override TzPersonRole PersonRole => TzPersonRole.Vendor;

        protected override void OnParse(PartyParsingContext partyParsingContext, PkParsingContext pkParsingContext)
        {
            var iban = pkParsingContext.Pk.IBAN;
            // Transfer and bank-reference payments need an IBAN. If one is present it becomes the
            // pay method's account number, and otherwise the method falls back to cash. For
            // example, source code 10 maps to BankReference and, with an empty IBAN, ends up as
            // Cash.
            if ((pkParsingContext.Paymethod.PayType == (int)TzPaymentType.TransferPayment ||
                pkParsingContext.Paymethod.PayType == (int)TzPaymentType.BankReference))
            {
                if (!string.IsNullOrEmpty(iban))
                {
                    pkParsingContext.Paymethod.AccountNum = iban;
                }
                else
                {
                    pkParsingContext.Paymethod.PayType = (int)TzPaymentType.Cash;
                }
            }

            string code = pkParsingContext.Pk.Code;
            decimal creditLimit = pkParsingContext.Pk.Kreditlimite;
            // The source customer number field is used as the supplier number.
            string supplierNum = pkParsingContext.Pk.KundenNr;
            pkParsingContext.Party.Creditor = new Obbenix.Core.Migration.Model.Parties.Creditor(code, supplierNum, creditLimit, pkParsingContext.Paymethod);
            pkParsingContext.Party.Creditor.PayTerm = pkParsingContext.Payterm;
            pkParsingContext.Party.Creditor.Account = pkParsingContext.ContraAccount;
            
            
        }

        protected override TzPaymentType ConvertPaymentType(int sesamPaymentType)
        {
            // Codes 1 to 12 each map to a payment type. Code 0, negative codes and anything above
            // 12 become Cash.
            switch (sesamPaymentType)
            {
                case 1:
                case 2:
                case 3:
                    return TzPaymentType.AccountPayment;
                case 8:
                    return TzPaymentType.DirectDebit;
                case 7:
                    return TzPaymentType.LastSchecksVouchers;
                case 4:
                    return TzPaymentType.Check;
                case 5:
                    return TzPaymentType.BillExchange;
                case 6:
                    return TzPaymentType.BankAdvice;
                case 9:
                    return TzPaymentType.TransferPayment;
                case 10:
                case 11:
                case 12:
                    return TzPaymentType.BankReference;
                default:
                    return TzPaymentType.Cash;
            }
        }
    }
}
