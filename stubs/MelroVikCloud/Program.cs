// Stand-in für die MelroVik-Cloud des Herstellers (API-Gateway und Identity-Server), die es hier nicht gibt.
// Lauscht auf http://127.0.0.1:PORT/ und beantwortet die Aufrufe der Client-Bibliothek (033) aus Dateien im Datenordner:
//   rates.json         [{ "FromSymbol", "ToSymbol", "Rate", "Units", "ExchangeDate", "Period": "daily"|"monthly" }]
//   banks.json         [BankRecord]
//   banksettings.json  { "<Bankname>": BankPublicSettings }
//   companies.json     [CompanySettings]
//   appupdate.json     { "Version", "Artifacts": [...] }, die Dateien unter artifacts/<Version>/
// Anmeldung: POST /connect/token (client_credentials) gibt ein Token aus; alle anderen Aufrufe brauchen es.
// Aufruf: mono MelroVikCloud.exe --port 5080 --data <Ordner>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelroVikCloud
{
    public static class Program
    {
        private static readonly HashSet<string> Tokens = new HashSet<string>();
        private static string _data = ".";

        public static void Main(string[] args)
        {
            int port = 5080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--data") _data = args[i + 1];
            }

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"MelroVikCloud listening on http://127.0.0.1:{port}/");
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Reply(context, 500, new JObject { ["message"] = ex.Message });
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery}");

            if (request.HttpMethod == "POST" && string.Join("/", path) == "connect/token")
            {
                var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                if (form["grant_type"] != "client_credentials" || string.IsNullOrEmpty(form["client_id"]) || string.IsNullOrEmpty(form["client_secret"]))
                {
                    Reply(context, 400, new JObject { ["error"] = "invalid_client" });
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                lock (Tokens) Tokens.Add(token);
                Reply(context, 200, new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
                return;
            }

            var authorization = request.Headers["Authorization"] ?? "";
            bool known;
            lock (Tokens) known = authorization.StartsWith("Bearer ") && Tokens.Contains(authorization.Substring(7));
            if (!known)
            {
                Reply(context, 401, new JObject { ["message"] = "Unauthorized" });
                return;
            }

            if (request.HttpMethod == "POST")
            {
                Console.WriteLine(new StreamReader(request.InputStream).ReadToEnd());
                Reply(context, 204, null);
                return;
            }

            switch (path[0])
            {
                case "health":
                    Reply(context, 200, new JObject { ["status"] = "Healthy" });
                    return;
                case "masterdata" when path.Length >= 4 && path[1] == "currency":
                    Currency(context, path[2], path[3], path.Length > 4 ? path[4] : null, query["date"]);
                    return;
                case "masterdata" when path.Length == 2 && path[1] == "bank":
                    Reply(context, 200, Load("banks.json") ?? new JArray());
                    return;
                case "masterdata" when path.Length == 4 && path[1] == "banksettings":
                    Found(context, Load("banksettings.json")?[path[2]], "Bank " + path[2]);
                    return;
                case "companyaddress":
                    var companies = (JArray)Load("companies.json") ?? new JArray();
                    if (path.Length == 2)
                    {
                        Found(context, companies.FirstOrDefault(c => (string)c["UID"] == path[1]), "Company " + path[1]);
                        return;
                    }
                    var name = query["name"] ?? "";
                    Reply(context, 200, new JArray(companies
                        .Where(c => ((string)c["Name"] ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                        .Select(c => new JObject { ["CompanyName"] = c["Name"], ["Uid"] = c["UID"], ["Status"] = c["StatusType"], ["LegalSeat"] = c.SelectToken("Address.AddressInformation.Town") })));
                    return;
                case "appupdate" when path.Length == 3 && path[2] == "latest":
                    Found(context, Load("appupdate.json"), "Application " + path[1]);
                    return;
                case "appupdate" when path.Length == 4:
                    var file = Path.Combine(_data, "artifacts", path[2], path[3]);
                    if (!File.Exists(file))
                    {
                        Reply(context, 404, new JObject { ["message"] = "Artifact not found" });
                        return;
                    }
                    context.Response.StatusCode = 200;
                    using (var source = File.OpenRead(file)) source.CopyTo(context.Response.OutputStream);
                    context.Response.Close();
                    return;
            }
            Reply(context, 404, new JObject { ["message"] = "Unknown path " + request.Url.AbsolutePath });
        }

        // Kurse aller Währungen in targetSymbol (oder nur fromSymbol): täglich der letzte Kurs bis zum Datum, monatlich der Kurs des Monats.
        private static void Currency(HttpListenerContext context, string targetSymbol, string period, string fromSymbol, string date)
        {
            var rates = ((JArray)Load("rates.json") ?? new JArray())
                .Where(r => string.Equals((string)r["ToSymbol"], targetSymbol, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (rates.Count == 0)
            {
                Reply(context, 404, new JObject { ["message"] = $"Currency {targetSymbol} not found" });
                return;
            }

            var day = date == null ? DateTime.MaxValue : DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var result = new JArray(rates
                .Where(r => (string)r["Period"] == period && (fromSymbol == null || string.Equals((string)r["FromSymbol"], fromSymbol, StringComparison.OrdinalIgnoreCase)))
                .Where(r => period == "monthly" && date != null
                    ? ((DateTime)r["ExchangeDate"]).Year == day.Year && ((DateTime)r["ExchangeDate"]).Month == day.Month
                    : (DateTime)r["ExchangeDate"] <= day)
                .GroupBy(r => (string)r["FromSymbol"])
                .Select(g => g.OrderBy(r => (DateTime)r["ExchangeDate"]).Last()));

            if (fromSymbol == null)
                Reply(context, 200, result);
            else
                Found(context, result.FirstOrDefault(), $"Rate {fromSymbol}/{targetSymbol}");
        }

        private static JToken Load(string name)
        {
            var file = Path.Combine(_data, name);
            return File.Exists(file) ? JToken.Parse(File.ReadAllText(file)) : null;
        }

        private static void Found(HttpListenerContext context, JToken value, string what)
        {
            if (value == null)
                Reply(context, 404, new JObject { ["message"] = what + " not found" });
            else
                Reply(context, 200, value);
        }

        private static void Reply(HttpListenerContext context, int status, JToken body)
        {
            context.Response.StatusCode = status;
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            context.Response.Close();
        }
    }
}
