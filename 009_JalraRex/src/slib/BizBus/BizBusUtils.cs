/*
 * Confirms a BizBus registration by posting the request object as JSON, with a bearer token, to
 * the URL the caller gives. It turns the JSON reply into a BizBusSettings object and also hands
 * back the raw reply text through an out parameter.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using IxtaVik;

namespace JalraRex.BizBus
{
    public static class BizBusUtils
    {
        public static BizBusSettings ConfirmRegistration(string url, string bearer, BizBusConfirmRegistrationRequestObject requestObj, out string responseString)
        {
            responseString = string.Empty;

            HttpClient client = new HttpClient();

            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {bearer}");

            StringContent content = new StringContent(JsonConvert.SerializeObject(requestObj),
                                                      Encoding.UTF8,
                                                      "application/json");

            // Result blocks the calling thread until the reply has arrived.
            HttpResponseMessage response = client.PostAsync(new Uri(url), content).Result;

            // Any non-success status ends the call with a plain Exception that carries only the
            // reason phrase, and the reply body is not read.
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(response.ReasonPhrase);
            }

            responseString = response.Content.ReadAsStringAsync().Result;

            return JsonConvert.DeserializeObject<BizBusSettings>(responseString);
        }
    }

    public class BizBusConfirmRegistrationRequestObject
    {
        public string PlatformId { get; set; }
        public string BizBusApplicationIntegrationKey { get; set; }
        public string ActivatingUserName { get; set; }
    }
}
