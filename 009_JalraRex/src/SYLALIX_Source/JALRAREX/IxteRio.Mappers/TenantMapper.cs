/*
 * Maps each row of the "Client" table to a TenantMsgDto, flattening the address, phone and contact
 * columns into nested message objects. An empty table yields an empty list.
 */
using IxteRio.Messaging.Obbenix;
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
    public static class TenantMapper
    {
        public static List<TenantMsgDto> FromDataSet(DataSet ds)
        {
            List<TenantMsgDto> tenants = new List<TenantMsgDto>();
            foreach (TzDataRow clientRow in new TzDataTable(ds.Tables["Client"]).Rows)
            {
                // TenantGuid is the Guid's default string form, which is 32 lowercase hex digits
                // with hyphens. The Address column fills Street, and the whole ContactPerson value
                // goes into FirstName without any splitting. Every text field is read through
                // StringTrimValue.
                tenants.Add(new TenantMsgDto
                {
                    Name = clientRow[TzClientFilter.Name].StringTrimValue,
                    TenantGuid = clientRow[TzClientFilter.Guid].GuidValue.ToString(),
                    IsVatRequired = clientRow[TzClientFilter.CalcVat].BooleanValue,
                    Description = clientRow[TzClientFilter.Description].StringTrimValue,
                    VatNumber = clientRow[TzClientFilter.TaxID].StringTrimValue,
                    Address = new AddressMsgDto
                    {
                        City = clientRow[TzClientFilter.City].StringTrimValue,
                        Street = clientRow[TzClientFilter.Address].StringTrimValue,
                        ZipCode = clientRow[TzClientFilter.ZipCode].StringTrimValue
                    },
                    ContactData = new ContactDataMsgDto
                    {
                        CompanyPhone = clientRow[TzClientFilter.Phone].StringTrimValue
                    },
                    ContactPerson = new PersonMsgDto
                    {
                        FirstName = clientRow[TzClientFilter.ContactPerson].StringTrimValue
                    }
                });
            }

            return tenants;
        }
    }
}
