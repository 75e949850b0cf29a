using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Hash des Masterpassworts des gewählten Mandanten (CMD_GET_MASTER_HASH, CMD_SAVE_MASTER_HASH), aus dem Aufrufer
    /// geschrieben: 015 TzHashStorage (über TzSettingsManager, beim Ver- und Entschlüsseln der Bankverbindungen) liest
    /// und schreibt die Spalte masterPassHash der Zeile des Mandanten (Tabelle Client, 014 Obbenix.sql) als Tabelle
    /// "Client" mit der Spalte masterPassHash. Der Hash ist kein Feld des Mandantenfilters: er geht mit keiner
    /// Mandantenliste an die Clients.
    /// </summary>
    public partial class TzNetClient
    {
        #region Masterpasswort

        /// <summary>Gibt den Hash des gewählten Mandanten zurück (leer: noch kein Masterpasswort gesetzt).</summary>
        internal TzCommandError bllGetMasterHash()
        {
            TzCommandError err = InitMasterHashSQL();
            if (err != TzCommandError.OK)
                return err;

            object value;
            using (SqlCommand cmd = new SqlCommand("SELECT [masterPassHash] FROM [dbo].[Client] WHERE [clientID] = @clientID", SQLConnection, SQLTransaction))
            {
                cmd.Parameters.AddWithValue("@clientID", ClientID);
                value = cmd.ExecuteScalar();
            }

            DataTable table = new DataTable("Client");
            table.Columns.Add("masterPassHash", typeof(string));
            table.Rows.Add(value == null || value == DBNull.Value ? string.Empty : (string)value);
            AddOutTable(table);
            return TzCommandError.OK;
        }

        /// <summary>Schreibt den Hash (Tabelle "Client", Spalte masterPassHash) in die Zeile des gewählten Mandanten.</summary>
        internal TzCommandError bllSaveMasterHash()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "Client", 1, "masterPassHash", typeof(string), -1);
            if (err != TzCommandError.OK)
                return err;
            string hash = (string)ds_in.Tables["Client"].Rows[0]["masterPassHash"];

            err = InitMasterHashSQL();
            if (err != TzCommandError.OK)
                return err;

            using (SqlCommand cmd = new SqlCommand("UPDATE [dbo].[Client] SET [masterPassHash] = @hash WHERE [clientID] = @clientID", SQLConnection, SQLTransaction))
            {
                cmd.Parameters.AddWithValue("@hash", string.IsNullOrEmpty(hash) ? (object)DBNull.Value : hash);
                cmd.Parameters.AddWithValue("@clientID", ClientID);
                if (cmd.ExecuteNonQuery() != 1)
                    return TzCommandError.ClientNotExists;
            }
            return TzCommandError.OK;
        }

        // Datenbank des gewählten Mandanten; ohne gewählten Mandanten kein Hash
        private TzCommandError InitMasterHashSQL()
        {
            if (ClientID <= 0 || ClientGUID == Guid.Empty)
                return TzCommandError.NotExistsActiveClient;
            DradeRen db = sqlHelper.FindDB(ClientGUID);
            if (db == null)
                return TzCommandError.ClientNotExists;
            return sqlHelper.InitSQL(db);
        }

        #endregion
    }
}
