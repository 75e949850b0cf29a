/*
 * Repairs a debtor's or creditor's default payment method when PaymentTypeHelper does not support
 * its payment type, and points the party at a supported one. It first looks for another supported
 * method among the given rows. Failing that, it inserts a changed copy of the default with a new
 * type and a renamed label. It then updates the debtor or creditor record with the chosen ID.
 * UpdateNamesCash fills a static cache of pay type names that GetNewName depends on, so it has to
 * run before any rename.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;
using IxtaVik.Shared.Helpers;


namespace JalraRex
{
    internal static class PartyHelper
    {

        /// <summary>
        /// Pay type IDs given to the inserted copy: the debit value for party type 2, and the
        /// credit value for every other party type.
        /// </summary>
        public static int DefDebitPaytype = 6;
        public static int DefCreditPaytype = 11;

        /// <summary>
        /// Maps pay type ID to trimmed name. It is filled on first use and shared by all calls, and
        /// stays null until a select returns at least one row.
        /// </summary>
        static Dictionary<int, string> hash_PayTypeFID_PayTypeName;
        /// <summary>
        /// Checks if default paymethod of debitor/creditor supports BankTransfer or Cash. If not and there is another paymethod which supports these type,
        /// the newDefaultId will be set to this ID.
        /// If no other paymethode exists a copy of the existing paymethode with changed paytype and name will be inserted and its ID
        /// will be set as newDefaultId.
        /// </summary>
        public static TzCommandError CheckAndFixPaymethodDefaults(TzDBManager dbm, IEnumerable<TzDataRow> paymethods, out int newDefaultId)
        {
            TzCommandError outError = TzCommandError.NoError;
            newDefaultId = -1;
            // At most one row may be flagged as default, since SingleOrDefault throws on two. With
            // no default, or with a supported default, nothing changes and newDefaultId stays -1.
            TzDataRow defaultPaymethod = paymethods.SingleOrDefault(x => x[TzPayMethodFrnFilter.IsDefault].BooleanValue);
            if (defaultPaymethod != null && !PaymentTypeHelper.IsPaymethodSupported((TzPaymentType)defaultPaymethod[TzPayMethodFilter.TypeFID].IntValue))
            {
                // Sorting by TypeFID descending picks the supported method with the highest type:
                // if the others have TypeFID 3 and 9 and both are supported, 9 wins.
                TzDataRow newDefaultPaymethod = paymethods.OrderByDescending(x => x[TzPayMethodFilter.TypeFID].IntValue)
                    .FirstOrDefault(dr => dr.ID != defaultPaymethod.ID && PaymentTypeHelper.IsPaymethodSupported((TzPaymentType)dr[TzPayMethodFilter.TypeFID].IntValue));
                if (newDefaultPaymethod != null)
                    newDefaultId = newDefaultPaymethod.ID;
                else
                {
                    // The original type is kept so GetNewName can find that type's text in the
                    // existing name.
                    TzPaymentType oldPaymentType = (TzPaymentType)defaultPaymethod[TzPayMethodFilter.TypeFID].IntValue;

                    if (defaultPaymethod[TzPayMethodFilter.PartyType].IntValue == 2)//debitor
                        defaultPaymethod[TzPayMethodFilter.TypeFID].Value = DefDebitPaytype;
                    else //creditor
                        defaultPaymethod[TzPayMethodFilter.TypeFID].Value = DefCreditPaytype;

                    outError = UpdateNamesCash(dbm);
                    if (outError != TzCommandError.NoError)
                        return outError;

                    defaultPaymethod[TzPayMethodFilter.Name].Value = GetNewName(defaultPaymethod[TzPayMethodFilter.Name].StringTrimValue, oldPaymentType, (TzPaymentType)defaultPaymethod[TzPayMethodFilter.TypeFID].IntValue);
                    // The modified default row is itself inserted as a new record. The select
                    // filter is limited to ID so the result row carries the new key.
                    dbm.DataRow = defaultPaymethod;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzPayMethodFilter.ID;


                    TzDataTable tmp;
                    outError = dbm.dbInsert(out tmp);
                    if (outError != TzCommandError.NoError)
                        return outError;

                    newDefaultId = tmp.Rows[0].ID;
                }

                // The same manager and data row are reused for the party update. The update is
                // limited to the pay method field and matched on the method's account FID.
                if (defaultPaymethod[TzPayMethodFilter.PartyType].IntValue == 2) //debitor
                {
                    dbm.Table = TzTable.moDebtors;
                    dbm.DataRow[TzDebtorFilter.PayMethodFID].Value = newDefaultId;
                    dbm.UpdFlt = dbm.SelFlt.Empty | TzDebtorFilter.PayMethodFID;
                    dbm.Criteria.Add(TzDebtorFilter.AccountFID, TzSQLOperator.Equal, defaultPaymethod[TzPayMethodFilter.FKAccount].IntValue, true);
                }
                else // creditor
                {
                    dbm.Table = TzTable.krCreditors;
                    dbm.DataRow[TzCreditorFilter.PayMethodFID].Value = newDefaultId;
                    dbm.UpdFlt = dbm.SelFlt.Empty | TzCreditorFilter.PayMethodFID;
                    dbm.Criteria.Add(TzCreditorFilter.AccountFID, TzSQLOperator.Equal, defaultPaymethod[TzPayMethodFilter.FKAccount].IntValue, true);
                }
                outError = dbm.dbUpdate();
                return outError;
            }
            return outError;
        }

        private static TzCommandError UpdateNamesCash(TzDBManager dbm)
        {
            if (hash_PayTypeFID_PayTypeName == null)
            {
                var newHash = new Dictionary<int, string>();
                dbm.Table = TzTable.btPayTypes;
                dbm.SelFlt = dbm.SelFlt.Empty | TzPayTypeFilter.ID | TzPayTypeFilter.Name;
                TzDataTable paytypes = null;
                TzCommandError outError = dbm.dbSelect(out paytypes);
                if (outError != TzCommandError.NoError)
                    return outError;
                if (paytypes.Rows.Count == 0)
                    return TzCommandError.Error_No_Record_Available;

                foreach (var paytype in paytypes.Rows)
                {
                    // Add throws on a duplicate ID. The exception then leaves the method before
                    // the cache is assigned, so the cache stays null.
                    newHash.Add(paytype.ID, paytype[TzPayTypeFilter.Name].StringTrimValue);
                }
                hash_PayTypeFID_PayTypeName = newHash;
            }
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Replaces the first occurrence of the old type's localized text, or failing that its
        /// cached pay type name, with the new type's localized text. For example, if the old text X
        /// is at index 5 in "Main X EUR", the result is "Main " + new text + " EUR". A name that
        /// contains neither is returned unchanged.
        /// </summary>
        private static string GetNewName(string oldName, TzPaymentType oldPaymentType, TzPaymentType newPaymentType)
        {
            var paymethodNames = GetPaymethodNames(oldPaymentType);
            foreach (var name in paymethodNames)
            {
                int index = oldName.IndexOf(name);
                if (index > -1)
                {
                    string newName = TzLocalization.GetEnumText(newPaymentType, false);
                    return oldName.Substring(0, index) + newName + oldName.Substring(index + name.Length);
                }
            }
            return oldName;
        }

        /// <summary>
        /// The indexer throws when the old type's ID is missing from the cache, and fails on a null
        /// cache, so UpdateNamesCash must have succeeded first.
        /// </summary>
        private static string[] GetPaymethodNames(TzPaymentType oldPaymentType)
        {
            return new string[] {
                TzLocalization.GetEnumText(oldPaymentType, false),
                                        hash_PayTypeFID_PayTypeName[(int) oldPaymentType]
                                    };
        }
    }
}
