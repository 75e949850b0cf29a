/*
 * Converts parties in both directions between a DataSet and supplier message DTOs, mirroring the
 * customer mapping but using creditor data. FromDataSet builds integer-keyed lookups over the
 * Payterm, Paymethod, Person and Creditor tables. It then emits a SupplierMsgDto for each party
 * row that has a creditor entry, leaving value conversions to ValueObjectMapperHelper. ToDataSet
 * writes one supplier back as party, pay method, contact person and creditor tables in a new
 * DataSet.
 */
using IxteRio.Messaging.Obbenix;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using System;
using System.Linq;

namespace JalraRex.BizBus.Mappers
{
    public static class SupplierMapper
    {
        /// <summary>
        /// Yields one DTO per party with a creditor lookup entry, in Party table order. Parties
        /// without creditor data are silently left out, and tenantGuid is stamped unchanged on each
        /// result.
        /// </summary>
        public static List<SupplierMsgDto> FromDataSet(DataSet ds, string tenantGuid)
        {
            List<SupplierMsgDto> suppliers = new List<SupplierMsgDto>();
            // The lookups are built before the loop so that each party's payterm, pay methods,
            // persons and creditor rows are found by key.
            IDictionary<int, TzDataRow> paytermsById = DataTableHelper.ToDictionary(ds.Tables["Payterm"]);
            IDictionary<int, List<TzDataRow>> paymethodsByPartyId = DataTableHelper.ToDictionary<int>(ds.Tables["Paymethod"], TzPayMethodFilter.PartyId);
            IDictionary<int, List<TzDataRow>> personsByPartyId = DataTableHelper.ToDictionary<int>(ds.Tables["Person"], TzPersonFilter.PartyId);
            IDictionary<int, List<TzDataRow>> creditorsByPartyId = DataTableHelper.ToDictionary<int>(ds.Tables["Creditor"], TzCreditorFilter.PartyId);

            foreach (TzDataRow partyRow in new TzDataTable(ds.Tables["Party"]).Rows)
            {
                if (creditorsByPartyId.TryGetValue(partyRow.ID, out List<TzDataRow> creditorRows))
                {
                    // Only the first creditor row of the party is consulted. A payterm key with no
                    // lookup entry leaves paytermRow null, which becomes a null PaymentTerm.
                    paytermsById.TryGetValue(creditorRows[0][TzCreditorFilter.PaytermID].IntValue, out TzDataRow paytermRow);
                    // Falls back to an empty list before filtering, so a party without pay methods
                    // ends up with an empty array. Only rows whose transaction method equals the
                    // Credit post type survive.
                    List<TzDataRow> paymethodRows = (paymethodsByPartyId.TryGetValue(partyRow.ID, out List<TzDataRow> partyPaymethods) ? partyPaymethods : new List<TzDataRow>()).Where(r =>
                        r[TzPayMethodFilter.TransactionMethodNumber].IntValue == (int)TzPosttype.Credit)
                        .ToList();
                    // Takes the first Contact-role person. Any other contacts are ignored, and if
                    // there are none ContactPerson is null.
                    TzDataRow personRow = personsByPartyId.TryGetValue(partyRow.ID, out List<TzDataRow> partyPersons)
                        ? partyPersons.FirstOrDefault(r => r[TzPersonFilter.Role].IntValue == (int)TzPersonRole.Contact)
                        : null;

                    suppliers.Add(new SupplierMsgDto
                    {
                        TenantGuid = tenantGuid,
                        Name = partyRow[TzPartyFilter.Name].StringTrimValue,
                        ForeignSystemId = partyRow[TzPartyFilter.PartyID].IntValue,
                        SupplierNumber = partyRow[TzPartyFilter.Code].StringTrimValue,
                        SupplierCode = partyRow[TzPartyFilter.CodeAlfa].StringTrimValue,
                        Remarks = partyRow[TzPartyFilter.Remark].StringTrimValue,
                        Address = ValueObjectMapperHelper.PartyToAddress(partyRow),
                        PaymentTerm = paytermRow == null ? null : ValueObjectMapperHelper.ToPayterm(paytermRow),
                        PayMethods = paymethodRows.Select(pm => ValueObjectMapperHelper.ToPaymethod(pm)).ToArray(),
                        ContactData = ValueObjectMapperHelper.PartyToCompanyContactData(partyRow),
                        ContactPerson = personRow == null ? null : ValueObjectMapperHelper.ToPerson(personRow),
                    });
                }
            }

            return suppliers;
        }

        /// <summary>
        /// Creates a new DataSet for one supplier, adding the party, pay method, contact person and
        /// creditor tables in that order.
        /// </summary>
        public static DataSet ToDataSet(SupplierMsgDto supplier)
        {
            DataSet ds = new DataSet();

            // Suppliers share the AddressSaleAccount table with customers; only the creditor row
            // below marks this party as a supplier.
            TzDataRow partyRow = new TzDataRow(TzTable.AddressSaleAccount);
            partyRow[TzPartyFilter.Name].Value = supplier.Name;
            partyRow[TzPartyFilter.PartyID].Value = supplier.ForeignSystemId;
            partyRow[TzPartyFilter.Code].Value = supplier.SupplierNumber;
            partyRow[TzPartyFilter.CodeAlfa].Value = supplier.SupplierCode;
            partyRow[TzPartyFilter.Remark].Value = supplier.Remarks;

            ValueObjectMapperHelper.AddressToParty(partyRow, supplier.Address);
            ValueObjectMapperHelper.CompanyContactDataToParty(partyRow, supplier.ContactData);

            ds.Tables.Add(partyRow.ExportToFullDataTable());

            // The Creditor role here corresponds to the Credit filter applied in FromDataSet.
            ValueObjectMapperHelper.ToDataTable(supplier.PayMethods, TzPersonRole.Creditor)
                .ExportToDataSet(ds);
            ds.Tables.Add(ValueObjectMapperHelper.ToDataRow(supplier.ContactPerson)
                .ExportToFullDataTable());

            // The creditor row holds only the payment term code, written through the Frn filter. A
            // missing payment term is written as an empty string rather than left unset.
            TzDataRow dataRow = new TzDataRow(TzTable.Creditor);
            dataRow[TzCreditorFrnFilter.PaytermNumber].Value = supplier.PaymentTerm == null ? string.Empty : supplier.PaymentTerm.Code;
            ds.Tables.Add(dataRow.ExportToFullDataTable());

            return ds;
        }
    }
}
