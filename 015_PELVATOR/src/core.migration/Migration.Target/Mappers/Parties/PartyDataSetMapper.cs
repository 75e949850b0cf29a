/*
 * Flattens the migration model's parties into five in-memory target tables: parties, debtors,
 * creditors, persons and pay methods. Map visits each party once and writes its party row. It then
 * calls the private row builders for the party's contact person and, when present, for its debtor
 * and creditor along with their persons and pay methods. Every child row points back to the party
 * through the identity manager's integer id for that party, and person and pay-method rows also
 * record the role they belong to. The tables reach mappingContext.DataSet only through the exports
 * after the loop.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Parties;
using IxtaVik;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Target.Mappers;

namespace Obbenix.Core.Migration.Mappers.Parties
{
    /// <summary>
    /// Keeps no fields of its own; all state for a run lives in the local tables of Map and in the
    /// identity manager passed through the context.
    /// </summary>
    public class PartyDataSetMapper: IDataSetMapper
    {
        public void Map(MappingContext mappingContext)
        {
            // The tables are local and are filled row by row. If an exception is thrown part way
            // through the loop, none of them has been exported to the DataSet yet.
            var dtParty = new TzDataTable(TzTable.TB_PARTY);
            var dtDebitor = new TzDataTable(TzTable.TB_DEBTOR);
            var dtCreditor = new TzDataTable(TzTable.TB_CREDITOR);
            var dtPerson = new TzDataTable(TzTable.TB_PERSON);
            var dtPayMethod = new TzDataTable(TzTable.TB_PAY_METHOD);
            foreach (var party in mappingContext.Model.Parties)
            {
                // AddNewRow attaches the party row to dtParty directly, while the child rows below
                // are built detached and added with Rows.Add. Each child row repeats the same
                // GetIntId(party) lookup as its PARTY_ID.
                var rowParty = dtParty.AddNewRow();
                rowParty.ID = mappingContext.IdentityManager.GetIntId(party);
                // Country and language are stored as the integer ids of the referenced model
                // objects, not as their values.
                rowParty[TzPartyFilter.COUNTRY_ID].Value = mappingContext.IdentityManager.GetIntId(party.Country);
                rowParty[TzPartyFilter.LANGUAGE_ID].Value = mappingContext.IdentityManager.GetIntId(party.Language);
                rowParty[TzPartyFilter.LINE_ADDRESS1].Value = party.Address1;
                rowParty[TzPartyFilter.LINE_ADDRESS2].Value = party.Address2;
                rowParty[TzPartyFilter.ADDRESS_LABEL].Value = party.AddressBlock;
                rowParty[TzPartyFilter.LINE_CITY].Value = party.City;
                rowParty[TzPartyFilter.LINE_EMAIL].Value = party.Email;
                rowParty[TzPartyFilter.PARTY_NUMBER].Value = party.FreePartyNum;
                rowParty[TzPartyFilter.IS_PRIVATE_PARTY].Value = party.IsPrivate;
                // The model's Line1 and Line2 fill the third and fourth address lines, after
                // Address1 and Address2.
                rowParty[TzPartyFilter.LINE_ADDRESS3].Value = party.Line1;
                rowParty[TzPartyFilter.LINE_ADDRESS4].Value = party.Line2;
                rowParty[TzPartyFilter.LINE_NAME].Value = party.Name;
                rowParty[TzPartyFilter.NOTE].Value = party.Remarks;
                rowParty[TzPartyFilter.SEARCH_NAME].Value = party.ShortName;
                rowParty[TzPartyFilter.LINE_TEL].Value = party.Telephone;
                rowParty[TzPartyFilter.LINE_FAX].Value = party.Telefax;
                rowParty[TzPartyFilter.LINE_WEB].Value = party.Web;
                rowParty[TzPartyFilter.LINE_POSTCODE].Value = party.Zip;

                // Every party gets a Partner person row, so party.Person must not be null:
                // MapPerson reads its fields directly and would throw a NullReferenceException.
                dtPerson.Rows.Add(MapPerson(party.Person, party, TzPersonRole.Partner, mappingContext.IdentityManager));

                // Debtor and creditor are optional and independent of each other. A party with
                // both yields three person rows (Partner, Debitor, Creditor), one debtor row, one
                // creditor row, and pay-method rows from both lists, told apart by role.
                if (party.Debtor != null)
                {
                    dtDebitor.Rows.Add(MapDebtor(party.Debtor, party, mappingContext.IdentityManager));
                    dtPerson.Rows.Add(MapPerson(party.Debtor.Person, party, TzPersonRole.Debitor, mappingContext.IdentityManager));
                    // AddRows receives the lazy sequence from MapPaymethods; a null PayMethods
                    // list throws a NullReferenceException as soon as it is enumerated.
                    dtPayMethod.Rows.AddRows(MapPaymethods(party.Debtor.PayMethods, party, TzPersonRole.Debitor, mappingContext.IdentityManager));
                }
                if (party.Creditor != null)
                {
                    dtCreditor.Rows.Add(MapCreditor(party.Creditor, party, mappingContext.IdentityManager));
                    dtPerson.Rows.Add(MapPerson(party.Creditor.Person, party, TzPersonRole.Creditor, mappingContext.IdentityManager));
                    dtPayMethod.Rows.AddRows(MapPaymethods(party.Creditor.PayMethods, party, TzPersonRole.Creditor, mappingContext.IdentityManager));
                }
            }

            dtParty.ExportPrimaryToDataSet(mappingContext.DataSet);
            dtDebitor.ExportPrimaryToDataSet(mappingContext.DataSet);
            dtCreditor.ExportPrimaryToDataSet(mappingContext.DataSet);
            dtPerson.ExportPrimaryToDataSet(mappingContext.DataSet);
            dtPayMethod.ExportPrimaryToDataSet(mappingContext.DataSet);
        }

        /// <summary>
        /// Builds a detached person row for one role. The role's integer value goes into
        /// PersonType, so the same Person model can serve the partner, debtor and creditor contacts
        /// of one party.
        /// </summary>
        private TzDataRow MapPerson(Person person, Party party, TzPersonRole personRole, IIdentityManager identityManager)
        {
            var row = new TzDataRow(TzTable.TB_PERSON);
            row[TzPersonFilter.PersonType].Value = (int)personRole;
            row[TzPersonFilter.PARTY_ID].Value = identityManager.GetIntId(party);
            row[TzPersonFilter.PERSON_ID].Value = identityManager.GetIntId(person);
            row[TzPersonFilter.FirstName].Value = person.FirstName;
            row[TzPersonFilter.MiddleName].Value = person.MiddleName;
            // LastName fills the Name column and Salutation the Address column; column names and
            // model names differ here.
            row[TzPersonFilter.Name].Value = person.LastName;
            row[TzPersonFilter.Suffix].Value = person.TitleSuffix;
            row[TzPersonFilter.Pre_Title].Value = person.Title;
            row[TzPersonFilter.Position].Value = person.JobTitle;
            row[TzPersonFilter.Tel].Value = person.Telephone;
            row[TzPersonFilter.Mobil].Value = person.Mobile;
            row[TzPersonFilter.EMail].Value = person.Email;
            row[TzPersonFilter.Address].Value = person.Salutation;
            return row;
        }

        /// <summary>
        /// Builds the debtor row with its own id from the debtor object and the party link. The
        /// account, pay term and default pay method are all written as integer ids from the
        /// identity manager.
        /// </summary>
        private TzDataRow MapDebtor(Debtor debtor, Party party, IIdentityManager identityManager)
        {
            var row = new TzDataRow(TzTable.TB_DEBTOR);
            row[TzDebtorFilter.DEBITOR_ID].Value = identityManager.GetIntId(debtor);
            row[TzDebtorFilter.PARTY_ID].Value = identityManager.GetIntId(party);
            row[TzDebtorFilter.CreditLine].Value = debtor.CreditLine;
            row[TzDebtorFilter.AccountID].Value = identityManager.GetIntId(debtor.Account);
            row[TzDebtorFilter.DONT_REMIND].Value = debtor.NoReminders;
            row[TzDebtorFilter.PAY_TERM_ID].Value = identityManager.GetIntId(debtor.PayTerm);
            row[TzDebtorFilter.PAY_METHOD_ID].Value = identityManager.GetIntId(debtor.PayMethod);
            row[TzDebtorFilter.REMIND_DONT_ADD_MEMBERSHIP].Value = debtor.NoRemindersFee;
            row[TzDebtorFilter.FREE_CODE].Value = debtor.FreeCode;
            return row;
        }

        /// <summary>
        /// Same shape as MapDebtor, but without the two reminder flags and with OurCustomerNum
        /// added.
        /// </summary>
        private TzDataRow MapCreditor(Creditor creditor, Party party, IIdentityManager identityManager)
        {
            var row = new TzDataRow(TzTable.TB_CREDITOR);
            row[TzCreditorFilter.CREDITOR_ID].Value = identityManager.GetIntId(creditor);
            row[TzCreditorFilter.PARTY_ID].Value = identityManager.GetIntId(party);
            row[TzCreditorFilter.CreditLine].Value = creditor.CreditLine;
            row[TzCreditorFilter.AccountID].Value = identityManager.GetIntId(creditor.Account);
            row[TzCreditorFilter.PAY_TERM_ID].Value = identityManager.GetIntId(creditor.PayTerm);
            row[TzCreditorFilter.PAY_METHOD_ID].Value = identityManager.GetIntId(creditor.PayMethod);
            row[TzCreditorFilter.FREE_CODE].Value = creditor.FreeCode;
            row[TzCreditorFilter.OUR_CUSTOMER_NUM].Value = creditor.OurCustomerNum;
            return row;
        }

        /// <summary>
        /// Iterator that produces one pay-method row per entry, and only when the caller enumerates
        /// it. Each row carries the party id and the role as PersonType, so debtor and creditor pay
        /// methods of one party share a table but stay distinguishable.
        /// </summary>
        private IEnumerable<TzDataRow> MapPaymethods(IEnumerable<PayMethod> paymethods, Party party, TzPersonRole personRole, IIdentityManager identityManager)
        {
            foreach (var paymethod in paymethods)
            {
                var row = new TzDataRow(TzTable.TB_PAY_METHOD);
                row[TzPayMethodFilter.PAY_METHOD_ID].Value = identityManager.GetIntId(paymethod);
                row[TzPayMethodFilter.PARTY_ID].Value = identityManager.GetIntId(party);
                row[TzPayMethodFilter.PayType].Value = paymethod.PayType;
                row[TzPayMethodFilter.ACCOUNT_ID].Value = identityManager.GetIntId(paymethod.Bank);
                row[TzPayMethodFilter.AccountID].Value = identityManager.GetIntId(paymethod.Account);
                row[TzPayMethodFilter.BANK_ID].Value = identityManager.GetIntId(paymethod.BankAccount);
                row[TzPayMethodFilter.PersonType].Value = (int)personRole;
                row[TzPayMethodFilter.AccountNum].Value = paymethod.AccountNum;
                row[TzPayMethodFilter.BankName].Value = paymethod.Name;
                row[TzPayMethodFilter.ESRID].Value = paymethod.PayslipCode;
                yield return row;
            }
        }
    }
}
