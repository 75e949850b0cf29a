using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;

namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Basis der JSON-Proxies: ruft {baseURL}/{interfaceName}/{Methode} per HTTP auf
	/// und liest die Antwort {"{Methode}Result":...}. Fehler des Servers kommen als ServiceException.
	/// </summary>
	public class ServiceBase
	{
		protected string interfaceName;
		private string baseURL;
		private bool windowsAuthentication;
		private bool useNtlm;

		protected void SetBaseURL(string baseURL, bool windowsAuthentication = false, bool useNtlm = false)
		{
			this.baseURL = baseURL.TrimEnd('/');
			this.windowsAuthentication = windowsAuthentication;
			this.useNtlm = useNtlm;
		}

		/// <summary>
		/// Ruft die Methode auf und liefert ihr Ergebnis; mit useGet gehen die Parameter in der URL (Downloads).
		/// </summary>
		protected T CallServiceWithAnswer<T>(MethodParameter methodParameter, bool useGet = false)
		{
			string methodName = methodParameter.GetMethodBase().Name;
			byte[] answer = useGet
				? CallService(methodName + methodParameter.GetURLInput(), null)
				: CallService(methodName, methodParameter.GetJsonInput());

			if (typeof(T) == typeof(byte[]))
			{
				return (T)(object)JsonSerializer.DeserializeByteAnswer(answer);
			}

			return JsonSerializer.DeserializeAnswer<T>(methodName, answer);
		}

		/// <summary>
		/// Ruft die Methode auf und liefert die Antwort als Text.
		/// </summary>
		protected string CallServiceRaw(string methodName, string jsonInput)
		{
			return Encoding.UTF8.GetString(CallService(methodName, jsonInput));
		}

		private byte[] CallService(string method, string jsonInput)
		{
			Uri uri = new Uri(baseURL + "/" + interfaceName + "/" + method);
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

			if (windowsAuthentication)
			{
				request.Credentials = useNtlm
					? new CredentialCache { { uri, "NTLM", CredentialCache.DefaultNetworkCredentials } }
					: CredentialCache.DefaultCredentials;
			}

			if (jsonInput == null)
			{
				request.Method = "GET";
			}
			else
			{
				byte[] body = Encoding.UTF8.GetBytes(jsonInput);
				request.Method = "POST";
				request.ContentType = "application/json; charset=utf-8";
				request.ContentLength = body.Length;
				using (Stream requestStream = request.GetRequestStream())
				{
					requestStream.Write(body, 0, body.Length);
				}
			}

			try
			{
				using (WebResponse response = request.GetResponse())
				{
					return ReadAll(response);
				}
			}
			catch (WebException ex) when (ex.Response != null)
			{
				string error = Encoding.UTF8.GetString(ReadAll(ex.Response));
				ServiceExceptionInternal serviceException;
				try
				{
					serviceException = JsonSerializer.Deserialize<ServiceExceptionInternal>(error);
				}
				catch (SerializationException)
				{
					throw ex;
				}

				throw new ServiceException(serviceException.Message, serviceException.ErrorNumber, serviceException.StackTrace, serviceException.ReferenceObjects);
			}
		}

		private static byte[] ReadAll(WebResponse response)
		{
			using (Stream stream = response.GetResponseStream())
			using (MemoryStream buffer = new MemoryStream())
			{
				stream.CopyTo(buffer);
				return buffer.ToArray();
			}
		}
	}
}
