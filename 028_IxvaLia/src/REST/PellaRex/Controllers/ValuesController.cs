/*
 * Serves a fixed text reply to GET requests on the api/values route.
 */
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace PellaRex.Controllers
{
    /// <summary>
    /// IgnoreApi leaves this controller out of the API explorer's generated descriptions.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ValuesController : ApiController
    {
        // GET api/values
        [Route("api/values")]
        [HttpGet]
        public string Get()
        {
            return "values!!!!!!:";
        }
    }
}
