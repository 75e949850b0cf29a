/*
 * Holds one SQL Server connection and its optional transaction for a unit of work. Init builds a
 * connection string from the DradeRen fields and TZ_CI server settings, opens the connection and,
 * when withTran is set, starts a named read-uncommitted transaction. Done later commits or rolls
 * back according to the error code it receives, then closes the connection. Failures are logged
 * through TzServer and reported as TzCommandError values or false rather than thrown. TZ_CI must
 * be set before Init, and Done should follow every Init, including a failed one, because a failed
 * transaction start leaves the connection open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;

namespace JalraRex {
    public class TzSQLHelperItem {
        public DradeRen db = new DradeRen();
        public SqlConnection sqlConnection;
        public SqlTransaction sqlTransaction;

        /// <summary>
        /// When true, Init starts a transaction that Done later commits or rolls back.
        /// </summary>
        public Boolean withTran = true;
        public Boolean withRollbackWaiting = true;
        public Boolean licenseCheck = true;

        public Boolean isLocked;
        /// <summary>
        /// When true, CloseConnection also clears the connection pool for this connection, so
        /// pooled physical connections are discarded.
        /// </summary>
        public Boolean clearPool;

        /// <summary>
        /// This name is passed to BeginTransaction and to Rollback. Commit does not use it.
        /// </summary>
        public String sqlTransactionName;
        public TzNetClient TZ_CI;

        /// <summary>
        /// Reopens a connection that isn't open. With no connection at all it reports success.
        /// False means the reopen threw and was logged.
        /// </summary>
        public Boolean CheckConnection() {
            if (sqlConnection == null)
                return (true);
            try {
                if (sqlConnection.State != ConnectionState.Open)
                    sqlConnection.Open();
            }catch (Exception ex) {
                TzServer.LogException("CheckConnection", ex, false);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Closes the connection, optionally clears its pool, then disposes and nulls it. If any
        /// step throws, the field keeps the old reference and false is returned.
        /// </summary>
        public Boolean CloseConnection() {
            if (sqlConnection == null)
                return (true);
            try {
                if (sqlConnection.State != ConnectionState.Closed)
                    sqlConnection.Close();
                if (clearPool)
                    SqlConnection.ClearPool(sqlConnection);
                sqlConnection.Dispose();
                sqlConnection = null;
            } catch (Exception ex) {
                TzServer.LogException("CloseConnection", ex, false);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// The local shadows the field, so this returns the new transaction, or null on failure,
        /// without storing it; Init assigns it. A null or closed connection ends in the catch and
        /// returns null.
        /// </summary>
        public SqlTransaction BeginTransaction() {
            SqlTransaction sqlTransaction = null;
            try {
                sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted, sqlTransactionName);
            } catch (Exception ex) {
                TzServer.LogException("BeginTransaction", ex, false);
            }
            return sqlTransaction;
        }

        public Boolean RollbackTransaction(TzCommandError err) {
            if (sqlTransaction == null)
                return (true);
            try {
                // NO_SQL_TRANSACTION skips the rollback call but still disposes and clears the
                // transaction.
                if (err != TzCommandError.NO_SQL_TRANSACTION)
                    sqlTransaction.Rollback(sqlTransactionName);
                sqlTransaction.Dispose();
                sqlTransaction = null;
            } catch (Exception ex) {
                TzServer.LogException("RollbackTransaction", ex, false);
                return (false);
            }
            return (true);
        }

        public Boolean CommitTransaction() {
            if (sqlTransaction == null)
                return (true);
            try {
                sqlTransaction.Commit();
                sqlTransaction.Dispose();
                sqlTransaction = null;
            } catch (Exception ex) {
                TzServer.LogException("CommitTransaction", ex, false);
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Returns NO_ERROR on success. The message carries exception text only when opening the
        /// connection fails.
        /// </summary>
        public TzCommandError Init(out String message, String appName = null) {
            if (String.IsNullOrEmpty(appName))
                appName = "OBBENIX Server";
            TzCommandError err = TzCommandError.NO_ERROR;
            message = null;
            SqlConnection sqlConnection = null;
            try {
                SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
                sb.ApplicationName = appName;
                sb.DataSource = db.Instance;
                sb.InitialCatalog = db.Database;
                if (db.SSPI)
                    sb.IntegratedSecurity = true;
                else {
                    sb.UserID = db.Login;
                    sb.Password = db.Password;
                }
                sb.MaxPoolSize = TZ_CI.Server.Settings.SqlMaxPoolSize;
                sb.ConnectRetryCount = TZ_CI.Server.Settings.SqlConnectRetryCount;
                sb.ConnectRetryInterval = TZ_CI.Server.Settings.SqlConnectRetryInterval;
                sb.Pooling = TZ_CI.Server.Settings.SqlPooling;
                // MARS lets several readers stay open at once on this single connection.
                sb.MultipleActiveResultSets = true;
                sqlConnection = new SqlConnection(sb.ToString());
                sqlConnection.Open();
            } catch (Exception ex) {
                TzServer.LogException("Init", ex, false);
                message = ex.Message;
            } finally {
                // The message is set only in the catch, so this disposes a connection that was
                // created but failed to open. On success the local survives and is stored below.
                if (sqlConnection != null && message != null) {
                    sqlConnection.Dispose();
                    sqlConnection = null;
                }
            }
            if (sqlConnection == null) {
                err = TzCommandError.SQL_CONNECT_FAILED;
                return (err);
            }
            // The connection is stored before the transaction starts, so if BeginTransaction fails
            // the open connection stays on the instance for Done to close.
            this.sqlConnection = sqlConnection;
            if (withTran) {
                SqlTransaction sqlTransaction = BeginTransaction();
                if (sqlTransaction == null) {
                    err = TzCommandError.SQL_BEGIN_TRANSACTION_FAILED;
                    return (err);
                }
                this.sqlTransaction = sqlTransaction;
            }
            return (err);
        }

        /// <summary>
        /// Returns the caller's outcome, replaced by a cleanup error only if the outcome was
        /// NO_ERROR. Example: with NO_ERROR, a failed CheckConnection yields
        /// SQL_CHECK_CONNECTION_FAILED, which then routes to rollback instead of commit.
        /// </summary>
        public TzCommandError Done(TzCommandError err) {
            if (sqlConnection != null) {
                if (!CheckConnection() && err == TzCommandError.NO_ERROR)
                    err = TzCommandError.SQL_CHECK_CONNECTION_FAILED;
                if (sqlTransaction != null) {
                    if (err != TzCommandError.NO_ERROR) {
                        if (!RollbackTransaction(err) && err == TzCommandError.NO_ERROR)
                            err = TzCommandError.SQL_ROLLBACK_TRANSACTION_FAILED;
                    } else {
                        if (!CommitTransaction())
                            err = TzCommandError.SQL_COMMIT_TRANSACTION_FAILED;
                    }
                    // Cleared whether commit or rollback succeeded, so the instance holds no
                    // transaction after Done.
                    sqlTransaction = null;
                }
                if (!CloseConnection() && err == TzCommandError.NO_ERROR)
                    err = TzCommandError.SQL_CLOSE_CONNECTION_FAILED;
                // Cleared even if CloseConnection failed, so a later Done call does nothing.
                sqlConnection = null;
            }
            return (err);
        }
    }
}
