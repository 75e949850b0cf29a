/*
 * Turns each row of the PayTerm table in a DataSet into a payment term message object for the
 * given tenant, with a trimmed code and name and the day count as an integer.
 */
using IxteRio.Messaging.Obbenix;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
namespace JalraRex.BizBus.Mappers
{
    public class PaymentTermMapper
    {
        public static List<PaymentTermMsgDto> FromDataSet(DataSet ds, string tenantGuid)
        {
            List<PaymentTermMsgDto> paymentTerms = new List<PaymentTermMsgDto>();

            // Rows keep their table order, and an empty table gives an empty list.
            foreach (TzDataRow row in new TzDataTable(ds.Tables["PayTerm"]).Rows)
            {
                paymentTerms.Add(new PaymentTermMsgDto
                {
                    TenantGuid = tenantGuid,
                    Code = row[TzPayTermFilter.TZ_PAYTERM_CODE].StringTrimValue,
                    Description = row[TzPayTermFilter.TZ_PAYTERM_NAME].StringTrimValue,
                    DueDays = row[TzPayTermFilter.TZ_PAYTERM_DAY].IntValue
                });
            }
            return paymentTerms;
        }
    }//class
}
