/*
 * Turns the rows of the BankAccount table in a DataSet into bank account message objects, one per
 * row and in row order, each stamped with the given tenant GUID. Values are read through the
 * column constants of two filter classes and trimmed. The bank's address fields go into an address
 * object that is built inline for each row.
 */
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
    public class BankAccountMapper
    {
        public static List<global::IxteRio.Messaging.Obbenix.BankAccountMsgDto> FromDataSet(DataSet ds, string tenantGuid)
        {
            List<global::IxteRio.Messaging.Obbenix.BankAccountMsgDto> bankAccounts = new List<global::IxteRio.Messaging.Obbenix.BankAccountMsgDto>();

            // The table is looked up by the name BankAccount, and a table with no rows gives an
            // empty list.
            foreach (TzDataRow row in new TzDataTable(ds.Tables["BankAccount"]).Rows)
            {
                bankAccounts.Add(new global::IxteRio.Messaging.Obbenix.BankAccountMsgDto
                {
                    // The tenant GUID is copied unchanged onto every object; it is not read from
                    // the row.
                    TenantGuid = tenantGuid,
                    AccountCurrency = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_IDCURRENCY].StringTrimValue,
                    AccountNumber = row[TzBankAccountFilter.TZ_BANKACC_NUM].StringTrimValue,
                    BankName = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_LABEL].StringTrimValue,
                    ClearingNumber = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_CLEARNUM].StringTrimValue,
                    Iban = row[TzBankAccountFilter.TZ_BANKACC_IBAN].StringTrimValue,
                    SwiftCode = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_SWIFT].StringTrimValue,
                    InternalBankAccountName = row[TzBankAccountFilter.TZ_BANKACC_NAME].StringTrimValue,
                    EsrMemberNumber = row[TzBankAccountFilter.TZ_BANKACC_ESR_1].StringTrimValue,
                    BankAddress =
                        new global::IxteRio.Messaging.Obbenix.AddressMsgDto
                        {
                            // Country and IsoCountryCode are both filled from the same country id
                            // column, so they carry the same trimmed value.
                            Street = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_ADDRESS].StringTrimValue,
                            City = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_CITY].StringTrimValue,
                            IsoCountryCode = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_IDCOUNTRY].StringTrimValue,
                            ZipCode = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_ZIP].StringTrimValue,
                            Country = row[TzBankAccountFrnFilter.TZ_BANKACCFRN_IDCOUNTRY].StringTrimValue
                        }
                });
            }

            return bankAccounts;
        }
    }//class
}
