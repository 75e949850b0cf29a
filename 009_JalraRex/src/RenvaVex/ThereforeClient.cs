/*
 * Wraps a REST service in which each operation is a POST to a relative address named after it,
 * carrying a JSON body and answering with JSON. All calls share one lazily built HttpClient that
 * CheckHttpClient configures with a base address, Basic credentials and an optional tenant header
 * on first use. Each call blocks on the async result, throws ThereforeException.FromContent for a
 * non-success status, and otherwise deserializes the body with Json.NET. FindDocuments and
 * GetCategories combine these calls into higher-level lookups.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using TelbeNix;
using IxtaVik;
using Therefore;

namespace RenvaVex
{
    public class ThereforeClient
    {
        /// <summary>
        /// Created by the first call and reused by all later ones; its address and credentials come
        /// from that first call's login settings only.
        /// </summary>
        private HttpClient _httpClient;


        /// <summary>
        /// Posts an empty JSON object and returns only the token field of the response.
        /// </summary>
        public string GetConnectionToken(ThereforeLoginSettings loginSettings)
        {
            CheckHttpClient(loginSettings);
            var postContent = new StringContent("{}", System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("GetConnectionToken", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (response.IsSuccessStatusCode)
            {
                ConnectionToken obj = JsonConvert.DeserializeObject<ConnectionToken>(responseContent);
                return obj.Token;
            }
            else
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }

        public GetObjectsResponse GetObjects(ThereforeLoginSettings loginSettings, GetObjectsParams objParams)
        {
            CheckHttpClient(loginSettings);

            // Serialize leaves null properties out of the body and writes dates in Json.NET's
            // Microsoft "/Date(...)/" format.
            var jsonParams = Serialize(objParams);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("GetObjects", postContent);
            HttpResponseMessage response = postTask.Result;
            // The body is read before the status check so that an error response can be handed to
            // ThereforeException.FromContent.
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (response.IsSuccessStatusCode)
            {
                var queryResult = JsonConvert.DeserializeObject<GetObjectsResponse>(responseContent);
                return queryResult;
            }
            else
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }

        public GetCategoryInfoResponse GetCategoryInfo(ThereforeLoginSettings loginSettings, GetCategoryInfoParams objParams)
        {
            CheckHttpClient(loginSettings);

            var jsonParams = Serialize(objParams);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("GetCategoryInfo", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (response.IsSuccessStatusCode)
            {
                var queryResult = JsonConvert.DeserializeObject<GetCategoryInfoResponse>(responseContent);
                return queryResult;
            }
            else
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }

        /// <summary>
        /// Unlike the other calls, this one unwraps the QueryResult from the response envelope
        /// instead of returning the whole response.
        /// </summary>
        public QueryResult ExecuteSingleQuery(ThereforeLoginSettings loginSettings, ExecuteSingleQuery query)
        {
            CheckHttpClient(loginSettings);

            var jsonParams = Serialize(query);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("ExecuteSingleQuery", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (response.IsSuccessStatusCode)
            {
                var queryResult = JsonConvert.DeserializeObject<ExecuteSingleQueryResponse>(responseContent);
                return queryResult.QueryResult;
            }
            else
            {
                throw ThereforeException.FromContent(responseContent);

            }
        }

        public GetDocumentResponse GetDocument(ThereforeLoginSettings loginSettings, GetDocumentParams queryParams)
        {
            CheckHttpClient(loginSettings);

            var jsonParams = Serialize(queryParams);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("GetDocument", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (response.IsSuccessStatusCode)
            {
                var queryResult = JsonConvert.DeserializeObject<GetDocumentResponse>(responseContent);
                return queryResult;
            }
            else
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }


        public GetDocumentStreamResponse GetDocumentStream(ThereforeLoginSettings loginSettings, GetDocumentStreamParams queryParams)
        {
            CheckHttpClient(loginSettings);

            var jsonParams = Serialize(queryParams);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("GetDocumentStream", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (response.IsSuccessStatusCode)
            {
                var result = JsonConvert.DeserializeObject<GetDocumentStreamResponse>(responseContent);
                return result;
            }
            else
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }

        /// <summary>
        /// CreateDocument, UpdateDocument and DeleteDocument return nothing: success is judged by
        /// the status code alone, and the body is used only to build the error.
        /// </summary>
        public void CreateDocument(ThereforeLoginSettings loginSettings, CreateDocumentParams queryParams)
        {
            CheckHttpClient(loginSettings);

            var jsonParams = Serialize(queryParams);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("CreateDocument", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }

        public void UpdateDocument(ThereforeLoginSettings loginSettings, UpdateDocumentParams queryParams)
        {
            CheckHttpClient(loginSettings);

            var jsonParams = Serialize(queryParams);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("UpdateDocument", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }

        public void DeleteDocument(ThereforeLoginSettings loginSettings, DeleteDocumentParams queryParams)
        {
            CheckHttpClient(loginSettings);

            var jsonParams = Serialize(queryParams);
            var postContent = new StringContent(jsonParams, System.Text.Encoding.UTF8, "application/json");
            var postTask = _httpClient.PostAsync("DeleteDocument", postContent);
            HttpResponseMessage response = postTask.Result;
            string responseContent = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                throw ThereforeException.FromContent(responseContent);
            }
        }

        /// <summary>
        /// Builds one condition per metadata entry, with the key as field number or name and the
        /// value as condition string. It runs the query against categoryNo and turns each result
        /// row into a Document that shares the query's column list. An empty dictionary sends a
        /// query with no conditions.
        /// </summary>
        public List<Document> FindDocuments(ThereforeLoginSettings loginSettings, int categoryNo, IDictionary<string, string> metadata)
        {
            List<Condition> conditions = new List<Condition>();
            foreach (var key in metadata.Keys)
            {
                conditions.Add(new Condition
                {
                    FieldNoOrName = key,
                    ConditionString = metadata[key]
                });
            }
            var query = new ExecuteSingleQuery(categoryNo, conditions.ToArray());
            QueryResult queryResult = this.ExecuteSingleQuery(loginSettings, query);
            var documents = new List<Document>();
            foreach(var row in queryResult.ResultRows)
            {
                documents.Add(new Document(row.DocNo, queryResult.Columns, row.IndexValues));
            }
            return documents;
        }

        /// <summary>
        /// Lists category objects, then calls GetCategoryInfo once per category, so N categories
        /// cost N+1 requests.
        /// </summary>
        public List<Category> GetCategories(ThereforeLoginSettings loginSettings)
        {
            var getObjectsParam = new GetObjectsParams()
            {
                Type = CategoryType.CategoryObject,
                Flags = ObjectFlags.Category
            };
            List<Item> itemList = this.GetObjects(loginSettings, getObjectsParam).ItemList;
            var result = itemList.Select(i => new Category()
            {
                ID = i.ID,
                Name = i.Name,
                FolderNo = i.FolderNo,
                Guid = i.Guid
            }).ToList();
            foreach (var cat in result)
            {
                var objParams = new GetCategoryInfoParams()
                {
                    CategoryNo = cat.ID
                };
                var respond = this.GetCategoryInfo(loginSettings, objParams);
                // Only string-typed fields are kept, so a category with fields of several types
                // exposes just its CategoryFieldType.String fields.
                cat.CategoryFields = respond.CategoryFields.Where(c => c.FieldType == CategoryFieldType.String).ToList();
            }


            return result;

        }
        /// <summary>
        /// Only the first call configures the client; later login settings, even with another URL
        /// or user, have no effect.
        /// </summary>
        private void CheckHttpClient(ThereforeLoginSettings loginSettings)
        {
            if (_httpClient == null)
            {
                _httpClient = new HttpClient();
                // The base URL is made to end with "/" so that relative names like "GetObjects"
                // resolve beneath it; a base ending in "/api" would otherwise lose its "api"
                // segment.
                _httpClient.BaseAddress = new Uri(TzIxtaVikHelper.BeSureEndsWith(loginSettings.Url, "/"));
                // The Basic header value is the Base64 of the UTF-8 bytes of user name, colon and
                // password.
                byte[] cred = UTF8Encoding.UTF8.GetBytes(loginSettings.UserName+":"+loginSettings.Password);
                var header = "Basic " + Convert.ToBase64String(cred);
                _httpClient.DefaultRequestHeaders.Add("Authorization", header);
                // The tenant header is sent only when the tenant name is not blank.
                if (!string.IsNullOrWhiteSpace(loginSettings.TenantName))
                {
                    _httpClient.DefaultRequestHeaders.Add("TenantName", loginSettings.TenantName);
                }
            }
        }

        private string Serialize<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DateFormatHandling = DateFormatHandling.MicrosoftDateFormat });
        }
    }

}
