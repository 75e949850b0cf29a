using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Massenänderung von Belegen speichern (CMD_TRANSACTIONS_MASS_CHANGE_SAVE, 015 TzFormMassChange "Speichern": sendet
    /// die geänderten Belege in "Transaction" mit allen ihren Buchungen in "Posting"). Aus OAT.cs dieses Ordners hierher
    /// verschoben und an das Schema der Installation angepasst: Geschäftsjahr und Belegnummer prüft und vergibt der Import
    /// (TzTransactionManager.Import, statt TransactionRowProcessing eines anderen Schemas), der einen bestehenden Beleg
    /// mit seinen Buchungen ersetzt und die Salden nachführt; Rechnungen und Zahlungen führt dieser Import nicht am Beleg.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        internal static TzCommandError bllSaveMassChangedTransactions(TzNetClient TZ_CI)
        {
            TzCommandError returnValue = TzCommandError.OK;
            DataSet ds_in = TZ_CI.ds_in;

            TzDataTable trans = new TzDataTable(ds_in.Tables["Transaction"]);
            TzDataTable posts = new TzDataTable(ds_in.Tables["Posting"]);

            using (DataSet ds = new DataSet())
            {
                ds.Tables.Add(trans.Export());
                ds.Tables.Add(posts.Export());

                TzDataManager TZ_DM_TMP = new TzDataManager(TZ_CI, true);
                // alle Belege werden vor dem Schreiben geprüft: der erste Fehler (z.B. abgeschlossenes Geschäftsjahr) ist die Antwort
                TZ_DM_TMP.errHandling = TzDataManager.ErrorHandling.Break;
                returnValue = TZ_DM_TMP.Import(TzImportKind.MassChangeTransactions, TzFilter.EmptyFilter | TzTable.Transaction, ds, false);
                if ((ushort)returnValue != 0)
                {
                    return returnValue;
                }
            }
            TZ_CI.CurrentView = null;
            return returnValue;
        }
    }
}
