using System.Data;

using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Bankkonten löschen (CMD_MD_BANKACCOUNT_DELETE: 028 IxvaLia BankAccountController über 024 TzClientManager.DeleteBankAccount),
    /// aus TzNetClient.Banks.cs verschoben; SQLTransaction ist die Klasse von JalraRex/SQLTransaction.cs, nicht die
    /// gleichnamige Eigenschaft des TzNetClient
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// Осуществляет удаление выбранных банковских счетов в выбранной БД. 
        /// Если при этом удаленные счета использовались, доступна опция авторматического перепривязывания 
        /// на другие необходимые позиции
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllDeleteBankAccount()
        {
            TzCommandError err = TzCommandError.NoError;

            //Описываем таблицу
            TzTable Table = TzTable.BankAccount;
            TzTableProvider.Instance.GetTableName(Table);


            err = (TzDataManager.CheckInputValues(this, Table, -1,
                TzFilter.EmptyFilter |
                TzBankAccountFilter.ID));
            if (err != TzCommandError.NoError)
                return err;
            DataTable dtIn = GetDataTableIn(Table);

            err = JalraRex.SQLTransaction.CheckIfEntitiesExists(TZ_CI, dtIn);
            if (err != TzCommandError.NoError)
                return err;

            TzRemover remover = new TzRemover(dtIn);
            err = remover.Remove(this, ds_out);
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(dtIn.Copy());
            return err;
        }
    }
}
