/*
 * Sends the global login command built from the query manager's configuration, connecting first
 * when no connection is up. A redirect answer switches the configuration to the returned address,
 * reconnects and sends the login again, once. A successful answer writes the login, pass key and
 * instance back into the shared configuration. It then builds a result that ties each client to
 * its fiscal years and VAT periods and picks out the current selection.
 */
namespace TelneZa.Queries
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using TelneZa.Models;

    using QueryType = IxtaVik.QueryType;

    internal class LoginQuery : ObbenixQuery<LoginQueryResult>, ILoginQuery, IResultQuery<LoginQueryResult>
    {
        public LoginQuery(IQueryManager queryManager)
            : base(queryManager, TzCommand.CMD_GLOBAL_LOGIN, QueryType.Data)
        {
            // These values are copied from the configuration at construction. Only instance is
            // refreshed later, by the before-hooks.
            this.settings = new TelneZa.Models.GlobalLogin()
            {
                login = queryManager.Configuration.UserName,
                password = queryManager.Configuration.Password,
                passkey = queryManager.Configuration.PassKey,
                useDefaults = queryManager.Configuration.UseDefaults,
                instance = queryManager.Configuration.ServerInstance,
                installationCode = queryManager.Configuration.SecureCode,
                locLanguage = Types.LocLanguage,
                locVersion = Types.GetLocVersion(queryManager.Configuration.ServerAddress),
                isDropUser = queryManager.Configuration.IsDropUser
            };
        }

        protected override async Task OnBeforeGetResultAsync()
        {
            if (!this._queryManager.IsConnected)
            {
                await this._queryManager.ConnectAsync().ConfigureAwait(false);
                this.settings.instance = this._queryManager.Configuration.ServerInstance;
            }
        }

        protected override void OnBeforeGetResult()
        {
            if (!this._queryManager.IsConnected)
            {
                this._queryManager.Connect();
                this.settings.instance = this._queryManager.Configuration.ServerInstance;
            }
        }

        protected override LoginQueryResult ResultFrom(IQuery query)
        {
            // isRedirected is never reset, so each instance follows at most one redirect; any
            // later redirect answer goes to the base handling.
            if (query.Result == TzCommandError.GLOBAL_LOGIN_REDIRECT && !this.isRedirected)
            {
                this._queryManager.Disconnect();
                // An empty Redirect table makes the indexer throw here. This runs outside the
                // error capture in GetResult, so the exception reaches the caller.
                this._queryManager.Configuration.ServerAddress = this.Map<TelneZa.Models.Redirect>(query.DS.Tables["Redirect"])[0].address;
                this._queryManager.Connect();
                this.isRedirected = true;

                // Sends again through the synchronous pipeline even when the first attempt came
                // from GetResultAsync.
                return this.GetResult();
            }
            return base.ResultFrom(query);
        }

        protected override LoginQueryResult ResultFrom(DataSet ds)
        {
            var result = new LoginQueryResult();

            // Info needs at least one row; the configuration values overwritten here are used by
            // later connections and queries.
            var info = this.Map<TelneZa.Models.LoginInfo>(ds.Tables["Info"])[0];
            this._queryManager.Configuration.UserName = info.login;
            this._queryManager.Configuration.PassKey = info.passkey;
            this._queryManager.Configuration.ServerInstance = info.instance;

            var locs = new List<LocLanguage>(this.Map<LocLanguage>(ds.Tables["LocLanguage"]));
            var loc = locs.Find(l => StringComparer.OrdinalIgnoreCase.Compare(l.name, Types.LocLanguage) == 0);
            if (loc != null)
            {
                Types.SetLocVersion(this._queryManager.Configuration.ServerAddress, loc.version);
            }

            var current = this.Map<Current>(ds.Tables["Current"])[0];

            result.FiscalYears = this.Map<FiscalYear>(ds.Tables["FiscalYear"]);
            result.VATPeriods = this.Map<VATPeriod>(ds.Tables["VATPeriod"]);
            result.Clients = this.Map<Client>(ds.Tables["Client"]);

            // The Client objects are shared references, so setting their lists on the ToList copy
            // updates the entries in result.Clients. Example: a client with ID 5 gets only the
            // fiscal years whose clientFID is 5.
            result.Clients.ToList().ForEach(c =>
            {
                c.FiscalYears = new List<FiscalYear>(result.FiscalYears.Where(f => f.clientFID == c.ID).ToArray());
                c.VatPeriods = new List<VATPeriod>(result.VATPeriods.Where(v => v.clientFID == c.ID).ToArray());
            });

            // selected company
            var client = result.Clients.Where(c => c.ID == current.currClientFID).FirstOrDefault();
            // This is null when currClientFID matches no client; the current fiscal year and VAT
            // period then stay null and both lists keep the rows of all clients.
            result.CurrentClient = client;
            result.CurrentFiscalYear = null;
            result.CurrentVATPeriod = null;

            if (client != null)
            {
                result.FiscalYears = client.FiscalYears;
                var fiscalYear = result.FiscalYears.Where(f => f.ID == current.currFiscalYearFID).FirstOrDefault();
                result.CurrentFiscalYear = fiscalYear;

                // VAT period selected
                result.VATPeriods = client.VatPeriods;
                var currentVATPeriod = result.VATPeriods.Where(v => v.ID == current.currVatPeriodFID).FirstOrDefault();
                result.CurrentVATPeriod = currentVATPeriod;
            }

            return result;
        }

        protected override DataSet OnPrepareDataSet()
        {
            var ds = base.OnPrepareDataSet();

            ds.Tables.Add(this.MapEntity<TelneZa.Models.GlobalLogin>(this.settings));
            return ds;
        }

        private bool isRedirected;

        internal readonly TelneZa.Models.GlobalLogin settings;
    }
}
