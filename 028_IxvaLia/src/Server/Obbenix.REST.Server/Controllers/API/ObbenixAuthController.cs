/*
 * Resolves the per-session manager for authenticated API calls and points it at the client and
 * fiscal year named in the route. The session ID is read from a claim on the caller's
 * ClaimsIdentity and selects the manager through FenvaVikManager's static lookup. Route values
 * supply clientId, as a GUID or an integer, and fiscalYearId; the two flags set in the constructor
 * decide whether a missing value throws. Client and fiscal-year switches happen under the
 * manager's syncRoot lock and only when the requested value differs, so concurrent requests of one
 * session do not interleave those changes. Unprotect resolves the client the same way but passes a
 * password instead.
 */
using System;
using System.Linq;
using System.Web.Http;

using System.Collections.Generic;
using System.Security.Claims;
using IxvaLia.TelneZa;
using IxvaLia.TelneZa.Helpers;
using NorteNix.Models;

namespace IxvaLia.Controllers
{
	[PellaRexAuthorization]
    public class ObbenixAuthController : ObbenixBaseController
    {
		private const string _clientParameterName = "clientId";
        private const string _fiscalYearParameterName = "fiscalYearId";

        /// <summary>
        /// Requires neither a client nor a fiscal year in the route; a derived controller that
        /// needs them passes true through the two-argument constructor.
        /// </summary>
        public ObbenixAuthController() : this(false, false)
        {
        }

        public ObbenixAuthController(bool clientRequiered, bool fiscalYearRequiered)
        {
			this.ClientRequiered = clientRequiered;
            this.FiscalYearRequiered = fiscalYearRequiered;
        }

		public bool ClientRequiered { get; private set; }
        public bool FiscalYearRequiered { get; private set; }

		/// <summary>
		/// Removes the session's manager from the shared lookup and then asks for it again through
		/// GetFenvaVikManager.
		/// </summary>
		protected FenvaVikManager RemoveFenvaVikManager()
        {
			FenvaVikManager.RemoveFenvaVikManager(SessionID);
            return GetFenvaVikManager();
        }

        /// <summary>
        /// clientID -1 and an empty clientGUID mean "not given"; explicit arguments take
        /// precedence, and route values are read only when both are unset.
        /// </summary>
        protected FenvaVikManager GetFenvaVikManager(int clientID = -1, Guid clientGUID = default(Guid))
        {
            var routeValues = GetRouteValues(RequestContext.RouteData);

            GetClientIdFromRoutes(ref clientID, ref clientGUID, routeValues);

            // Check Fiscal Year ID value parameter in route value
            var fiscalYearId = routeValues.GetIntParameter(_fiscalYearParameterName);
            // A fiscal year is enforced only when FiscalYearRequiered is set; otherwise a missing
            // value leaves the current fiscal year unchanged.
            if (!fiscalYearId.HasValue && this.FiscalYearRequiered)
            {
                throw new DradaVelException("Missing parameter: fiscalYearId");
            }

			// get and if need set current client
			var server = FenvaVikManager.GetFenvaVikManager(SessionID);
            // When no manager exists for the session, null is returned without any client or
            // fiscal-year handling.
            if (server != null)
            {
                lock (server.syncRoot)
                {
                    // A supplied GUID that differs from the current client's GUID is applied
                    // first. Otherwise a supplied integer id is compared and applied; for example,
                    // requesting id 7 while client 7 is active makes no call.
                    if (clientGUID != Guid.Empty && (server.Client == null || server.Client.guid != clientGUID))
                    {
                        server.SetCurrentClient(clientGUID);
                    }
                    else if (clientID != -1)
                    {
                        if (server.Client == null || server.Client.id != clientID)
                            server.SetCurrentClient(clientID);
                    }

					// get and if need set current Fiscal Year
					if (fiscalYearId.HasValue && fiscalYearId != -1 && server.FiscalYear.id != fiscalYearId.Value)
						server.SetCurrentFiscalYearClient(new FiscalYear() { id = fiscalYearId.Value });
				}
			}

			return server;
        }

        private void GetClientIdFromRoutes(ref int clientID, ref Guid clientGUID, IDictionary<string, object> routeValues)
        {
            // Route values are consulted only when the caller gave neither id. clientId is first
            // read as a GUID, and it is read as an int only when GetGuidParameter yields no value.
            if (clientID == -1 && clientGUID == Guid.Empty)
            {
                var clientGuid = routeValues.GetGuidParameter(_clientParameterName);
                int? clientIDRoute = null;
                if (!clientGuid.HasValue)
                {
					clientIDRoute = routeValues.GetIntParameter(_clientParameterName);
				}

                if(!clientGuid.HasValue && !clientIDRoute.HasValue)
                {
                    // Either flag makes a missing clientId an error, so a required fiscal year
                    // also requires a client.
                    if(this.ClientRequiered || this.FiscalYearRequiered)
                    { 
                        throw new DradaVelException("Missing parameter: clientId");
                    }
                }

                if(clientGuid.HasValue)
                {
                    clientGUID = clientGuid.Value;
                }
                else if(clientIDRoute.HasValue)
                {
                    clientID = clientIDRoute.Value;
                }

            }
        }

        protected FenvaVikManager Unprotect(string password, int clientID = -1, Guid clientGUID = default(Guid))
        {
            var routeValues = GetRouteValues(RequestContext.RouteData);

            GetClientIdFromRoutes(ref clientID, ref clientGUID, routeValues);

            // get and if need set current client
            var server = FenvaVikManager.GetFenvaVikManager(SessionID);
            if (server != null)
            {
                lock (server.syncRoot)
                {
                    // Unlike GetFenvaVikManager, this calls SetProtectedGlobalClient whenever an
                    // id is known without comparing it to the current client, and it does not read
                    // fiscalYearId.
                    if (clientGUID != Guid.Empty)
                    {
                        server.SetProtectedGlobalClient(clientGUID, password);
                    }
                    else if (clientID != -1)
                    {
                        server.SetProtectedGlobalClient(clientID, password);
                    }
                }
            }

            return server;
        }

        private string UserName { get { return RequestContext.Principal.Identity.Name; } }
        private string Server { get { return GetClaimValue("Obbenix.Claims.ServerIP"); } }

        /// <summary>
        /// Null when the principal carries no such claim, in which case the manager lookups receive
        /// a null session ID.
        /// </summary>
        protected string SessionID { get { return GetClaimValue("Obbenix.Claims.SessionID"); } }

        private string GetClaimValue(string type)
        {
            // The cast throws if the principal's identity is not a ClaimsIdentity, and
            // SingleOrDefault throws if the identity holds two claims of the requested type.
            var endpointClientNameClaim = ((ClaimsIdentity)RequestContext.Principal.Identity).Claims.SingleOrDefault(c => c.Type == type);
            if(endpointClientNameClaim != null)
            {
                return endpointClientNameClaim.Value;
            }

            return null;
        }
    }
}
