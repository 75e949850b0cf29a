using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace IxvaLia
{
    /// <summary>
    /// Lässt nur angemeldete Benutzer an die Controller. Eine abgelehnte Anfrage geht als 400 mit dem Kopf "X-Challenge"
    /// (Status, Meldung) hinaus; InvalidAuthenticationMiddleware macht daraus die Antwort mit diesem Status.
    /// </summary>
    public class PellaRexAuthorizationAttribute : AuthorizeAttribute
    {
        internal const string ChallengeHeader = "X-Challenge";

        protected override void HandleUnauthorizedRequest(HttpActionContext actionContext)
        {
            var response = actionContext.Request.CreateResponse(HttpStatusCode.BadRequest);
            response.Headers.Add(ChallengeHeader, new[] { ((int)HttpStatusCode.Unauthorized).ToString(), "Authorization has been denied for this request." });
            actionContext.Response = response;
        }
    }
}
