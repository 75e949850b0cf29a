/*
 * Turns each row of the Account table in a DataSet into a posting account message object for the
 * given tenant, taking the code, name, currency and VAT code as trimmed strings.
 */
using IxteRio.Messaging.Obbenix;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
    public static class PostingAccountMapper
    {
        public static List<PostingAccountMsgDto> FromDataSet(DataSet ds, string tenantGuid)
        {
            List<PostingAccountMsgDto> postingAccounts = new List<PostingAccountMsgDto>();

            foreach (TzDataRow row in new TzDataTable(ds.Tables["Account"]).Rows)
            {
                // AccountType is a plain cast of the integer column to PostingAccountType, and C#
                // does not check such a cast, so a number with no named member passes through
                // unchanged.
                postingAccounts.Add(new PostingAccountMsgDto
                {
                    TenantGuid = tenantGuid,                    
                    AccountCode = row[TzAccountFrnFilter.TZ_ACCFRN_ACCNUM].StringTrimValue,
                    AccountName = row[TzAccountFrnFilter.TZ_ACCFRN_ACCSTR].StringTrimValue,
                    AccountType = (PostingAccountType)row[TzAccountFilter.TZ_ACC_TYPE].IntValue,
                    CurrencyCode = row[TzAccountFrnFilter.TZ_ACCFRN_IDCUR].StringTrimValue,
                    VatCode = row[TzAccountFrnFilter.TZ_ACCFRN_IDVAT].StringTrimValue
                });
            }
            return postingAccounts;
        }
    }
}
