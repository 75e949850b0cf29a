/*
 * Converts parties in both directions between a DataSet and customer message DTOs. FromDataSet
 * first indexes the Payterm, Paymethod, Person and Debtor tables into integer-keyed lookups. It
 * then walks the Party table and turns each party that has a debtor entry into a CustomerMsgDto,
 * leaving the field-level conversions to ValueObjectMapperHelper. ToDataSet goes the other way: it
 * builds a new DataSet holding a party table, the pay methods, the contact person and a debtor
 * table that carries only the payment term code. Neither method keeps state between calls.
 */
using IxteRio.Messaging.Obbenix;
using System.Data;
using System.Collections.Generic;
using IxtaVik;
using System;
using System.Linq;

namespace JalraRex.BizBus.Mappers
{
    public static class CustomerMapper
    {
        /// <summary>
        /// Returns one DTO per party row that has a matching debtor lookup entry, in Party table
        /// order. Parties without one are skipped, so an empty result can mean there are no debtors
        /// rather than no parties. tenantGuid is copied unchanged onto every DTO.
        /// </summary>
        public static List<CustomerMsgDto> FromDataSet(DataSet ds, string tenantGuid)
        {
            List<CustomerMsgDto> customers = new List<CustomerMsgDto>();
            // The lookups are built once up front, so the loop below finds each party's related
            // rows by key instead of scanning every table for every party.
            IDictionary<int, TzDataRow> paytermsById = DataTableHelper.ToDictionary(ds.Tables["Payterm"]);
            IDictionary<int, List<TzDataRow>> paymethodsByPartyId = DataTableHelper.ToDictionary<int>(ds.Tables["Paymethod"], TzPayMethodFilter.PartyId);
            IDictionary<int, List<TzDataRow>> personsByPartyId = DataTableHelper.ToDictionary<int>(ds.Tables["Person"], TzPersonFilter.PartyId);
            IDictionary<int, List<TzDataRow>> debtorsByPartyId = DataTableHelper.ToDictionary<int>(ds.Tables["Debtor"], TzDebtorFilter.PartyId);

            foreach (TzDataRow partyRow in new TzDataTable(ds.Tables["Party"]).Rows)
            {
                if (debtorsByPartyId.TryGetValue(partyRow.ID, out List<TzDataRow> debtorRows))
                {
                    // Only the party's first debtor row decides the payment term. If its payterm
                    // key has no entry, paytermRow stays null and PaymentTerm ends up null.
                    paytermsById.TryGetValue(debtorRows[0][TzDebtorFilter.PaytermID].IntValue, out TzDataRow paytermRow);
                    // Keeps only those pay methods of the party whose transaction method equals
                    // the Debit post type. A party with none gets an empty list, and so an empty
                    // PayMethods array rather than null.
                    List<TzDataRow> paymethodRows = paymethodsByPartyId.TryGetValue(partyRow.ID, out List<TzDataRow> partyPaymethodRows)
                        ? partyPaymethodRows.Where(r =>
                        r[TzPayMethodFilter.TransactionMethodNumber].IntValue == (int)TzPosttype.Debit)
                        .ToList()
                        : new List<TzDataRow>();
                    // Takes the first person with the Contact role. If there are several contacts
                    // the rest are dropped, and if there are none ContactPerson stays null.
                    TzDataRow personRow = personsByPartyId.TryGetValue(partyRow.ID, out List<TzDataRow> personRows)
                        ? personRows.FirstOrDefault(r => r[TzPersonFilter.Role].IntValue == (int)TzPersonRole.Contact)
                        : null;

                    customers.Add(new CustomerMsgDto
                    {
                        TenantGuid = tenantGuid,
                        Name = partyRow[TzPartyFilter.Name].StringTrimValue,
                        ForeignSystemId = partyRow[TzPartyFilter.PartyID].IntValue,
                        CustomerNumber = partyRow[TzPartyFilter.Code].StringTrimValue,
                        CustomerCode = partyRow[TzPartyFilter.CodeAlfa].StringTrimValue,
                        Remarks = partyRow[TzPartyFilter.Remark].StringTrimValue,
                        Address = ValueObjectMapperHelper.PartyToAddress(partyRow),
                        PaymentTerm = paytermRow == null ? null : ValueObjectMapperHelper.ToPayterm(paytermRow),
                        PayMethods = paymethodRows.Select(pm => ValueObjectMapperHelper.ToPaymethod(pm)).ToArray(),
                        CompanyContactData = ValueObjectMapperHelper.PartyToCompanyContactData(partyRow),
                        ContactPerson = personRow == null ? null : ValueObjectMapperHelper.ToPerson(personRow),
                    });
                }
            }

            return customers;
        }

        /// <summary>
        /// Builds a fresh DataSet from a single customer, adding tables in this order: party, pay
        /// methods, contact person, debtor.
        /// </summary>
        public static DataSet ToDataSet(CustomerMsgDto customer)
        {
            DataSet ds = new DataSet();

            // The party row goes into the AddressSaleAccount table, the same table SupplierMapper
            // uses for suppliers.
            TzDataRow partyRow = new TzDataRow(TzTable.AddressSaleAccount);
            partyRow[TzPartyFilter.Name].Value = customer.Name;
            partyRow[TzPartyFilter.PartyID].Value = customer.ForeignSystemId;
            partyRow[TzPartyFilter.Code].Value = customer.CustomerNumber;
            partyRow[TzPartyFilter.CodeAlfa].Value = customer.CustomerCode;
            partyRow[TzPartyFilter.Remark].Value = customer.Remarks;

            ValueObjectMapperHelper.AddressToParty(partyRow, customer.Address);
            ValueObjectMapperHelper.CompanyContactDataToParty(partyRow, customer.CompanyContactData);

            ds.Tables.Add(partyRow.ExportToFullDataTable());

            // Pay methods are tagged with the Debtor role, which pairs with the Debit filter used
            // when reading.
            ValueObjectMapperHelper.ToDataTable(customer.PayMethods, TzPersonRole.Debtor)
                .ExportToDataSet(ds);
            ds.Tables.Add(ValueObjectMapperHelper.ToDataRow(customer.ContactPerson)
                .ExportToFullDataTable());

            // The debtor row carries only the payment term code, written through the Frn filter
            // rather than as the payterm key that FromDataSet reads. When the customer has no
            // payment term, the code is an empty string.
            TzDataRow dataRow = new TzDataRow(TzTable.Debtor);
            dataRow[TzDebtorFrnFilter.PaytermNumber].Value = customer.PaymentTerm == null ? string.Empty : customer.PaymentTerm.Code;
            ds.Tables.Add(dataRow.ExportToFullDataTable());

            return ds;
        }
    }
}
