/*
 * Declares the contracts between the server host and each connected client session. INetClient
 * bundles a session's identity, login state, current command and access checks with the query and
 * database-info interfaces it inherits. IServer tracks the set of sessions, starts and stops the
 * server, REST API and bus, and broadcasts to groups of sessions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.Threading;

namespace IxtaVik
{
    #region Server
    /// <summary>
    /// A session also acts as a query manager and a database-info source through the interfaces it
    /// inherits, so it can be passed wherever those are expected.
    /// </summary>
    public interface INetClient : IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager
    {
        string IDString { get; }
        DataSet ds_in { get; }
        DataSet ds_out { get; }
        Guid ID { get; }
        /// <summary>
        /// ID is read-only for the session, while PID is the one Guid a caller may reassign.
        /// </summary>
        Guid PID { get; set; }
        int UserID { get; }
        int ClientID { get; }
        int FiscalYearID { get; }
        int VatPeriodID { get; }
        bool AllowKick { get; set; }
        bool AllowMultipleConnections { get; }
        bool IsAutoSetContraAccount { get; set; }
        bool IsInternal { get; }
        bool IsLogined { get; set; }
        bool IsLoginedFromAPI { get; }
        bool IsProcessing { get; }
        bool IsSysLogin { get; }
        /// <summary>
        /// IsChild together with Parent lets one session refer to another; IServer.GetSysClients
        /// takes a flag for including such children.
        /// </summary>
        bool IsChild { get; }
        bool IsAlive { get; }
        DateTime LoginTime { get; }
        TzCommand Cmd { get; }
        TzCommand PrevCmd { get; }
        SaR SAR { get; }
        string AppID { get; }
        string NetInfo { get; }
        string UserName { get; }
        string ClientName { get; }
        INetClient Parent { get; }
        IServer Server { get; }
        string CertThumbprint { get; }

        void DropUser(string message, bool force = false);
        TzCommandError AddErrorMessage(string msg, string description = null, DataSet ds = null);

        bool Access(TzAccessMethod method);
        bool Access(TzAccessArea area, TzAccessMethod method);
        bool Abort();
        void Start();
        void Close();

        /// <summary>
        /// With no argument the new query's command is CMD_ERROR.
        /// </summary>
        TzQuery CreateQuery(TzCommand cmd = TzCommand.CMD_ERROR);
        void PrepareQuery(TzQuery query);
        bool SendQuery(TzQuery query);
        /// <summary>
        /// The error code defaults to OK, so a plain call sends a message without an error code.
        /// </summary>
        bool SendMessage(string message, TzCommandError err = TzCommandError.OK);
        bool SendLoginStatus();
        bool SendSar();

        void SendGlobalClients(INetClient TZ_CI);
    }

    public interface IServer
    {
        IServerSettings Settings { get; }
        bool IsRunning { get; }
        bool IsInitServer { get; }
        bool IsRestStarted { get; }
        bool IsLoopbackAddress { get; }
        /// <summary>
        /// These wait handles let other threads block until the server reaches the starting or
        /// running state instead of polling IsRunning.
        /// </summary>
        System.Threading.WaitHandle StartingEvent { get; }
        System.Threading.WaitHandle RunningEvent { get; }

        bool CheckIsLogined(string login);
        INetClient GetNetClient(Guid clientGUID);
        List<INetClient> GetAllClients();
        List<INetClient> GetLoginedClients(Func<INetClient, bool> filter = null);
        List<INetClient> GetSysClients(bool withChilds = false);
        List<INetClient> FindAllClientsByUserID(string login);
        List<INetClient> FindClientsByClientGUID(Guid clientGUID);
        List<INetClient> FindClientsByUserID(string login);

        TzCommandError AddLoginUser(bool isDropUser, INetClient netClient);
        TzCommandError AddLoginUser(bool isDropUser, bool keepId, INetClient netClient);
        TzCommandError RemoveLoginUser(INetClient netClient);

        INetClient CreateNetClient();

        /// <summary>
        /// Two overloads: a text message with an error code, or a prepared query.
        /// </summary>
        void SendToSysClients(string message, TzCommandError err = TzCommandError.OK);
        void SendToPelvaTors(TzQuery query);
        void SendToSysClients(TzQuery query);

        /// <summary>
        /// Start hands back an EventWaitHandle the caller can wait on.
        /// </summary>
        System.Threading.EventWaitHandle Start();
        void Stop();
        void Restart();

        bool StartRestAPI();
        bool StopRestAPI();
        bool SendSettingsToRest(ObbenixInstance setting);

        void StartBizBus();
        void StopBizBus();

        void ShowCommandInfo(INetClient netClient, CmdInfo cmdInfo);
        void ShowCommandResult(INetClient netClient, CmdInfo cmdInfo);

        void DemoMode(bool on);

        void UninitClient(INetClient netClient);

        void SendSystemInfo(ObbenixInstance instance);
    }
    #endregion
    #region DB
    #endregion
}
