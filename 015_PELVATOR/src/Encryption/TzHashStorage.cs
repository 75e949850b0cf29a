/*
 * Reads and writes the master-password hash through client-manager queries. Both directions use a
 * "Client" table with a "masterPassHash" column. A failed read throws, while a failed save returns
 * false.
 */
using System.Data;
using IxtaVik;
using IxtaVik.Encryption;

namespace PelvaTor.Encryption
{
    /// <summary>
    /// OBBENIX implementation of <see cref="IHashStorage"/>
    /// </summary>
    public class TzHashStorage : IHashStorage
    {
        #region fields
        private readonly TzClientManager _manager;
        #endregion

        public TzHashStorage(TzClientManager manger)
        {
            _manager = manger;
        }

        public string GetHash()
        {
            using (TzQuery query = new TzQuery(this, TzCommand.SelectMasterPassHash))
            using (TzQuery response = _manager.ProcessQuery(query))
            {
                // Throws EncryptionException instead of returning a value, so callers never get a
                // hash from a failed query.
                if (response.Result != TzCommandError.Ok)
                {
                    throw new EncryptionException("Can't retreive hash");
                }

                // Takes the first row of the Client table; an empty table makes Rows[0] throw.
                return CacheHash(response.DS.Tables["Client"].Rows[0]["masterPassHash"].ToString());
            }
        }

        public bool SaveHash(string masterPassHash)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.UpdateMasterPassHash))
            {
                // The table and column names match what GetHash reads back.
                DataTable dt = new DataTable("Client");
                dt.Columns.Add("masterPassHash", typeof(string));
                dt.Rows.Add(masterPassHash);

                query.DS.Tables.Add(dt);

                using (TzQuery response = _manager.ProcessQuery(query))
                {
                    bool res = response.Result == TzCommandError.Ok;
                    // CacheHash runs only after the server has accepted the new hash.
                    if (res)
                    {
                        CacheHash(masterPassHash);
                    }

                    return res;
                }
            }
        }

        /// <summary>
        /// Returns its argument unchanged and stores nothing.
        /// </summary>
        private string CacheHash(string masterPassHash)
        {
            return masterPassHash;
        }
    }
}
