/*
 * Supplies the database connection, transaction and client identifiers from the net client
 * provider's current client info, and lets callers override the identifiers. Connection and
 * Transaction are always read from the provider. Each ID property returns the value stored by
 * SetIDs unless that value is still at its sentinel (-1 or Guid.Empty). In that case the property
 * reads the provider's client info on every access.
 */
using System;
using System.Data.Common;
using Obbenix.Core.Application;
using Obbenix.Core.Infrastructure;

namespace JalraRex.Core
{
    public class ObbenixContextAccessor : IDbContextAccessor, IClientContextAccessor
    {

        private readonly INetClientProvider _netClientProvider;
        /// <summary>
        /// A value of -1 marks an ID as not set, so its getter falls back to the provider; passing
        /// -1 to SetIDs restores that fallback.
        /// </summary>
        private Int32 _clientId = -1;
        private Guid _clientGuid = Guid.Empty;
        private Int32 _fiscalYearId = -1;
        private Int32 _reportLanguageId = -1;

        public ObbenixContextAccessor(INetClientProvider netClientProvider)
        {
            _netClientProvider = netClientProvider ?? throw new ArgumentNullException(nameof(netClientProvider));
        }

        public DbConnection Connection => _netClientProvider.TZ_CI.sqlHelper.ObbenixSqlConnection.SqlConnection;


        public DbTransaction Transaction => _netClientProvider.TZ_CI.sqlHelper.ObbenixSqlConnection.SqlTransaction;

        public Int32 ClientId => _clientId == -1 ? _netClientProvider.TZ_CI.ClientID : _clientId;

        public Int32 FiscalYearId => _fiscalYearId == -1 ? _netClientProvider.TZ_CI.FiscalYearID : _fiscalYearId;

        public Int32 ReportLanguageId => _reportLanguageId == -1 ? _netClientProvider.TZ_CI.RepLanguageID : _reportLanguageId;

        public Guid ClientGuid => _clientGuid == Guid.Empty ? _netClientProvider.TZ_CI.ClientGUID : _clientGuid;

        public void SetIDs(Guid clientGuid, Int32 clientID, Int32 fiscalYearID, Int32 repLanguageID)
        {
            _clientGuid = clientGuid;
            _clientId = clientID;
            _fiscalYearId = fiscalYearID;
            _reportLanguageId = repLanguageID;
        }
    }
}
