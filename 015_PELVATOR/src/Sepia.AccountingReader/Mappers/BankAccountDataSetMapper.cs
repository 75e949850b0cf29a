/*
 * Writes the model's bank accounts into the BankAccount target table, one row per item. The linked
 * Account and Bank objects are turned into integer ids through the identity manager.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Target.Mappers;
using IxtaVik;

namespace Obbenix.Core.Migration.Mappers
{
    public class BankAccountDataSetMapper : SingleTableDataSetMapper<BankAccount>
    {
        public const string TABLE = "BankAccount";
        public const string ID = "bankAccountID";

        protected override TzTable TableEnum => TzTable.BankAccount;

        /// <summary>
        /// Selects which model collection this mapper covers.
        /// </summary>
        protected override IEnumerable<BankAccount> GetModel(ModelData model)
        {
            return model.BankAccounts;
        }

        protected override void MapItem(BankAccount model, TzDataRow row, IIdentityManager identityManager)
        {
            // Foreign keys come from the identity manager, not from the model. The same object
            // must therefore yield the same id here as where its own row is written.
            row[TzBankAccountFilter.AccountID].Value = identityManager.GetIntId(model.Account);
            row[TzBankAccountFilter.BankID].Value = identityManager.GetIntId(model.Bank);
            row[TzBankAccountFilter.BankAccountType].Value = model.BankAccountType;
            row[TzBankAccountFilter.CreditLine].Value = model.CreditLine;
            row[TzBankAccountFilter.AccountNum].Value = model.AccountNum;
            row[TzBankAccountFilter.Name].Value = model.Name;
            // The primary and alternate IBAN are copied unchanged, with no format check here.
            row[TzBankAccountFilter.Iban].Value = model.Iban;
            row[TzBankAccountFilter.AltIBAN].Value = model.AltIban;
        }
    }
}
