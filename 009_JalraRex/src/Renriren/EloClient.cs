/*
 * A blocking client for a document-management REST API that lists masks, searches files, reads
 * folder listings, uploads, downloads, deletes, replaces content, patches keywording and moves
 * files. Each public method except UpdateMetadata first calls CheckHttpClient, which creates one
 * shared HttpClient from the first settings it receives. Every request waits synchronously on its
 * task's Result, and any non-success status becomes an Exception carrying the response body.
 * UploadFile chains three calls: it creates the entry, sends its content through UpdateFile, then
 * patches its fields through UpdateMetadata.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Serialization;

namespace RenvaVex
{
	public class EloClient
	{
		/// <summary>
		/// Created once by CheckHttpClient and then reused for every request, carrying the base
		/// address and the Authorization header.
		/// </summary>
		private HttpClient _httpClient;

		/// <summary>
		/// The server returns every mask, and the filter is applied locally, keeping only masks
		/// flagged both for documents and for search.
		/// </summary>
		public List<EloMask> GetFileSettings(TelbeNix.EloLoginSettings eloLoginSettings)
		{
			CheckHttpClient(eloLoginSettings);
			var response = _httpClient.GetAsync("api/system/masks/_all").Result;
			var content = response.Content.ReadAsStringAsync().Result;
			if (response.IsSuccessStatusCode)
				return JsonConvert.DeserializeObject<List<EloMask>>(content).Where(m => m.ForDocs && m.ForSearch).ToList();

			throw new Exception(content);
		}

		/// <summary>
		/// The filters go out as a flat JSON object. Each hit then costs one more GET to attach its
		/// keywording, so n hits make n+1 requests, and the first failed keywording request throws
		/// and the list gathered so far is lost.
		/// </summary>
		public List<EloFile> FindFiles(TelbeNix.EloLoginSettings eloLoginSettings, IDictionary<string, string> filters)
		{
			CheckHttpClient(eloLoginSettings);

			var content = new StringContent(JsonConvert.SerializeObject(filters), Encoding.UTF8, "application/json");
			var response = _httpClient.PostAsync($"api/search/keywording", content).Result;
			string res = response.Content.ReadAsStringAsync().Result;
			if (response.IsSuccessStatusCode)
			{
				var files = JsonConvert.DeserializeObject<List<EloFile>>(res);
				foreach (var file in files)
				{
					var kwResponse = _httpClient.GetAsync($"api/files/{file.Id}/keywording").Result;
					res = kwResponse.Content.ReadAsStringAsync().Result;
					if (kwResponse.IsSuccessStatusCode)
					{
						var metadata = JsonConvert.DeserializeObject<EloMetadata>(res);
						file.Metadata = metadata;
					}
					else
						throw new Exception(res);
				}

				return files;
			}

			throw new Exception(res);
		}

		/// <summary>
		/// With throwExceptions false, an error status returns null instead of throwing; the path
		/// is appended to the query string as given.
		/// </summary>
		public EloFilesStructure GetFilesStructure(TelbeNix.EloLoginSettings eloLoginSettings, string path, bool throwExceptions = true)
		{
			CheckHttpClient(eloLoginSettings);
			var response = _httpClient.GetAsync("api/files?path=" + path).Result;
			var content = response.Content.ReadAsStringAsync().Result;
			if (response.IsSuccessStatusCode)
				return JsonConvert.DeserializeObject<EloFilesStructure>(content);

			if(throwExceptions)
				throw new Exception(content);
			return null;
		}

		/// <summary>
		/// If UpdateFile or UpdateMetadata throws after the POST has succeeded, the entry created
		/// under parentId stays on the server without its content or fields.
		/// </summary>
		public EloFile UploadFile(TelbeNix.EloLoginSettings eloLoginSettings, string filePath, Dictionary<string, string> metadata, EloMask eloMask, int parentId)
		{
			CheckHttpClient(eloLoginSettings);
			using (var content = new MultipartFormDataContent())
			{
				var fileName = Path.GetFileName(filePath);
				var name = Path.GetFileNameWithoutExtension(filePath);
				// The entry is named after the file without its extension, so "C:\docs\report.pdf"
				// gives "report".
				content.Add(new StringContent(name), "name");
				content.Add(new StringContent(eloMask.Id.ToString()), "maskId");
				var response = _httpClient.PostAsync($"api/files/{parentId}", content).Result;
				var res = response.Content.ReadAsStringAsync().Result;
				if (response.IsSuccessStatusCode)
				{
					var file = JsonConvert.DeserializeObject<EloFile>(res);
					UpdateFile(eloLoginSettings, filePath, file);
					UpdateMetadata(metadata, file.Id, eloMask);
					return file;
				}
				else
					throw new Exception(res);
			}
		}

		public void DownloadFile(TelbeNix.EloLoginSettings eloLoginSettings, string filePath, int fileId)
		{
			CheckHttpClient(eloLoginSettings);
			var response = _httpClient.GetAsync($"api/files/{fileId}/content").Result;
			// The status is checked before the local file is touched, so an existing file at
			// filePath survives a failed download and is replaced only on success.
			if (!response.IsSuccessStatusCode)
				throw new Exception(response.Content.ReadAsStringAsync().Result);

			var file = new FileInfo(filePath);
			if (file.Exists)
				file.Delete();
			using (var stream = file.Create())
			{
				response.Content.CopyToAsync(stream).ConfigureAwait(false).GetAwaiter().GetResult();
			}
		}

		public void DeleteFile(TelbeNix.EloLoginSettings eloLoginSettings, int fileId)
		{
			CheckHttpClient(eloLoginSettings);
			var response = _httpClient.DeleteAsync($"api/files/{fileId}").Result;
			if (!response.IsSuccessStatusCode)
				throw new Exception(response.Content.ReadAsStringAsync().Result);
		}

		public void UpdateFile(TelbeNix.EloLoginSettings eloLoginSettings, string filePath, EloFile eloFile)
		{
			CheckHttpClient(eloLoginSettings);
			using (var content = new MultipartFormDataContent())
			{
				var fileName = Path.GetFileName(filePath);
				var name = Path.GetFileNameWithoutExtension(filePath);
				// The read stream is disposed together with streamContent at the end of this
				// block.
				using (var streamContent = new StreamContent(File.OpenRead(filePath)))
				{
					// The content type is looked up from the file name's extension.
					streamContent.Headers.ContentType = new MediaTypeHeaderValue(System.Web.MimeMapping.GetMimeMapping(fileName));
					content.Add(new StringContent(name), "name");
					content.Add(streamContent, "file", fileName);
					var response = _httpClient.PostAsync($"api/files/{eloFile.Id}/content", content).Result;
					var res = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode)
						throw new Exception(res);
				}
			}
		}

		/// <summary>
		/// UpdateMetadata does not call CheckHttpClient, so an earlier call on this instance must
		/// already have created _httpClient, as UploadFile's first step does.
		/// </summary>
		public void UpdateMetadata(Dictionary<string, string> fields, int fileId, EloMask mask)
		{
			var eloMetadata = new EloMetadata();
			eloMetadata.Fields = fields;
			eloMetadata.MaskId = mask.Id;
			eloMetadata.MaskNameOriginal = mask.OriginalName;
			eloMetadata.Map = new Dictionary<string, string>();
			// Serialize turns property names into camelCase but keeps the field dictionary's keys
			// as given, so server field names pass through unchanged; Map is always sent empty.
			var content = new StringContent(Serialize(eloMetadata), Encoding.UTF8, "application/json");
			// PATCH is sent as a hand-built HttpRequestMessage through SendAsync.
			var request = new HttpRequestMessage(new HttpMethod("PATCH"), $"api/files/{fileId}/keywording");
			request.Content = content;
			var response = _httpClient.SendAsync(request).Result;
			var res = response.Content.ReadAsStringAsync().Result;
			if (!response.IsSuccessStatusCode)
				throw new Exception(res);
		}

		public void MoveFile(TelbeNix.EloLoginSettings eloLoginSettings, EloFile file, EloMask parentMask)
		{
			CheckHttpClient(eloLoginSettings);
			// The body is formatted by hand, and the mask's Id is used as the new parent: Id 42
			// gives {"parentId":42 }.
			var content = new StringContent($"{{\"parentId\":{parentMask.Id} }}", Encoding.UTF8, "application/json");
			var request = new HttpRequestMessage(new HttpMethod("PATCH"), $"api/files/{file.Id}/info");
			request.Content = content;
			var response = _httpClient.SendAsync(request).Result;
			var res = response.Content.ReadAsStringAsync().Result;
			if (!response.IsSuccessStatusCode)
				throw new Exception(res);
		}

		private T Deserialize<T>(string content)
		{
			// Uses the same resolver as Serialize, so responses read through it match the casing
			// of the bodies this class sends.
			return JsonConvert.DeserializeObject<T>(content, new JsonSerializerSettings { ContractResolver = new CamelCaseExceptDictionaryKeysResolver() });
		}

		private string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { ContractResolver = new CamelCaseExceptDictionaryKeysResolver() });
		}

		/// <summary>
		/// Only the first settings passed take effect; later calls with other settings reuse the
		/// existing client.
		/// </summary>
		private void CheckHttpClient(TelbeNix.EloLoginSettings eloLoginSettings)
		{
			if (_httpClient == null)
			{
				_httpClient = new HttpClient();
				_httpClient.BaseAddress = new Uri(eloLoginSettings.Url);
				var authHeader = eloLoginSettings.UserName + ":" + eloLoginSettings.Password;
				// Basic auth encodes "user:password" as UTF-8 bytes in base64.
				var token = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(authHeader));
				_httpClient.DefaultRequestHeaders.Add("Authorization", "Basic " + token);
			}
		}
	}

	public class EloMask
	{
		public int Id { get; set; }
		public string Guid { get; set; }
		public string OriginalName { get; set; }
		public bool ForDocs { get; set; }
		public bool ForFolders { get; set; }
		public bool ForSearch { get; set; }
		public bool IsUsed { get; set; }
		public List<EloField> Fields { get; set; }
	}

	public static class EloMaskHelper
	{
		/// <summary>
		/// A parseable Guid is returned in Guid.ToString's hyphenated form; otherwise the numeric
		/// Id is used, so a null Guid with Id 7 gives "7".
		/// </summary>
		public static string GetSafeId(this EloMask mask)
		{
			Guid guid;
			if (Guid.TryParse(mask.Guid, out guid))
				return guid.ToString();

			return mask.Id.ToString();
		}

		/// <summary>
		/// Returns Guid.Empty when the mask's Guid does not parse.
		/// </summary>
		public static Guid GetSafeGuid(this EloMask mask)
		{
			Guid guid;
			if (Guid.TryParse(mask.Guid, out guid))
				return guid;

			return Guid.Empty;
		}
	}

	/// <summary>
	/// Used both to read a file's keywording in FindFiles and as the PATCH body in UpdateMetadata.
	/// </summary>
	public class EloMetadata
	{
		public int MaskId { get; set; }
		public string MaskNameOriginal { get; set; }
		public Dictionary<string, string> Fields { get; set; }
		public Dictionary<string, string> Map { get; set; }
	}
}
