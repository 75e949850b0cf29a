using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Abgleich der Banken mit dem Bankenstamm (CMD_MD_BANK_SYNCHRONIZE; 015 mbi_SynchronizeBanks_Click): ohne Tabelle
    /// SourceBank die Mandanten zur Auswahl, mit ihr der Abgleich der gewählten Mandanten (bllSynchronizeBankFile, aus
    /// TzNetClient.Banks.cs hierher geteilt; der Rest jener Datei ist noch nicht im Build).
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// Eine Nummer für beide Schritte des Abgleichs (GetSynchronizeBanksParams und SynchronizeBanks): die Anfrage
        /// mit dem Bankenstamm gleicht ab, die ohne ihn liefert die Mandanten des Benutzers (beim Systembenutzer alle)
        /// </summary>
        internal TzCommandError bllSynchronizeBanks()
        {
            if (ds_in.Tables.Contains("SourceBank"))
                return bllSynchronizeBankFile();

            AddOutTable(IsSysLogin ? TzDataTable.FromList(sqlHelper.ClientCache.Clients, "Client") : GetUserClients());
            return TzCommandError.OK;
        }

        /// <summary>
        /// Синхронизация данных о банках
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllSynchronizeBankFile()
        {
            TzCommandError err = TzCommandError.NoError;

            err = TzDataManager.CheckInputValues(this, TzTable.Client, -1, TzFilter.EmptyFilter | TzClientFilter.GUID);
            if (err != TzCommandError.NoError)
                return err;

            DataTable dtBankFile = null;
            err = TzBankSynchronizer.GetBankTable(this.ds_in, out dtBankFile);
            if (err != TzCommandError.NoError)
                return err;

            foreach (DataRow clientRow in ds_in.Tables["Client"].Rows)
            {
                //Этот метод не может быть завёрнут в CheckClient,
                this.sqlHelper.FindDB((Guid)clientRow["GUID"], out int clientBankID);
                //Исходя из строчки выншье получаем базу и ID клиента в этой базе.
                //(Client Manager не подходи, т.к. идёт проверка ).

                //Но нам необходимо присвоить текущим send-параметрам нашего sqlHelper
                //нужную БД, иначе некуда будет писать результаты выборки и будет Assert.Fail на всё что
                //получено из БД, т.к. в этих таблицах будет id из разных БД.

                this.sqlHelper.SetClientDB((Guid)clientRow["GUID"]);
                var client = new TzDataRow(clientRow); client.ID = clientBankID; // Меняем ID клиента на тот, который в этой базе.


                TzBankSynchronizer bankImport = new TzBankSynchronizer(this, dtBankFile);

                err = (bankImport.Synchronize(client.PKey.IntValue));
                if (err != TzCommandError.NoError)
                    return err;
            }
            return TzCommandError.NoError;
        }
    }
}
