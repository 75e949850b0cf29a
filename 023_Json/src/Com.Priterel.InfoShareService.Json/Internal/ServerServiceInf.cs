/*
 * Client-side wrapper that forwards server administration requests to a remote service, covering
 * connections, licences, analyzer queues, logs, database indexes, tracing, string encryption and
 * health checks. Each constructor sets the base URL through one of the SetBaseURL overloads and
 * then sets interfaceName to "Server". Every method follows one pattern: it captures its own
 * MethodBase, wraps it in a MethodParameter, and adds each argument under a key spelled exactly as
 * the C# parameter name. Methods that return a value pass the MethodParameter to
 * CallServiceWithAnswer<T>, with the return type as T. Void methods pass a literal operation name
 * and the JSON from GetJsonInput to CallServiceRaw.
 */
using System.Reflection;

namespace Com.Priterel.InfoShareService.Json
{
	public class ServerServiceInf : ServiceBase
	{
		/// <summary>
		/// The three constructors differ only in how many arguments they forward to SetBaseURL. All
		/// of them set interfaceName to the same "Server" value, so an instance built by any of
		/// them uses that interface name.
		/// </summary>
		public ServerServiceInf(string baseURL)
		{
			SetBaseURL(baseURL);
			interfaceName = "Server";
		}

		public ServerServiceInf(string baseURL, bool windowsAuthentication)
		{
			SetBaseURL(baseURL, windowsAuthentication);
			interfaceName = "Server";
		}

		public ServerServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
		{
			SetBaseURL(baseURL, windowsAuthentication, useNtlm);
			interfaceName = "Server";
		}

		public RemoteConnectionContract[] GetConnections(string connectionId)
		{
			// GetCurrentMethod returns the MethodBase of the executing method, here GetConnections
			// itself. This ties the MethodParameter to the method without naming it in a string.
			// The same line in every other method ties that method's MethodParameter to that
			// method.
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			// The key is spelled exactly as the C# parameter is. This holds for every AddParameter
			// call in this class, including "useLastAccesDate" in CacheCleanUp.
			methodParameter.AddParameter("connectionId", connectionId);
			// The type argument is the method's own return type, so the answer is requested as
			// RemoteConnectionContract[].
			return CallServiceWithAnswer<RemoteConnectionContract[]>(methodParameter);
		}

		public void RemoveConnection(string connectionId, string remoteConnectionIdToRemove)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("remoteConnectionIdToRemove", remoteConnectionIdToRemove);
			// This method does not use CallServiceWithAnswer. It passes the operation name as a
			// literal plus the JSON from GetJsonInput. In every void method here that literal
			// matches the method's own name, so renaming a method leaves its literal unchanged
			// unless the literal is edited too.
			CallServiceRaw("RemoveConnection", methodParameter.GetJsonInput());
		}

		public ServerInfoContract GetServerInfo(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<ServerInfoContract>(methodParameter);
		}

		/// <summary>
		/// No arguments are added, so the MethodParameter carries only the captured method.
		/// GetSystemCultures, HealthCheck and GetHealthCheck have the same shape.
		/// </summary>
		public string GetServerVersion()
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			return CallServiceWithAnswer<string>(methodParameter);
		}

		public LicenceInfoContract GetLicenceInfo(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<LicenceInfoContract>(methodParameter);
		}

		/// <summary>
		/// GetConcurrentLicences, GetNamedLicences and GetApplicationLicences build identical
		/// parameters and all expect LicenceContract[]. Within this class, only the captured
		/// MethodBase tells the three requests apart.
		/// </summary>
		public LicenceContract[] GetConcurrentLicences(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<LicenceContract[]>(methodParameter);
		}

		public LicenceContract[] GetNamedLicences(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<LicenceContract[]>(methodParameter);
		}

		/// <summary>
		/// RetryFailedAnalyzerItems and RetryAllAnalyzerItems send the same single parameter. They
		/// differ only in the literal operation name and the captured method.
		/// </summary>
		public void RetryFailedAnalyzerItems(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			CallServiceRaw("RetryFailedAnalyzerItems", methodParameter.GetJsonInput());
		}

		public void RetryAllAnalyzerItems(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			CallServiceRaw("RetryAllAnalyzerItems", methodParameter.GetJsonInput());
		}

		public InfoStoreDocumentCountContract[] GetSystemDocumentCount(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<InfoStoreDocumentCountContract[]>(methodParameter);
		}

		public AnalyzerDocumentCountContract[] GetAnalyzerDocumentCount(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<AnalyzerDocumentCountContract[]>(methodParameter);
		}

		public LogFileInfoContract[] GetAvailableServerLogFiles(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<LogFileInfoContract[]>(methodParameter);
		}

		/// <summary>
		/// The four arguments are added in signature order. The log comes back typed as byte[], so
		/// any decoding into text is left to the caller.
		/// </summary>
		public byte[] GetServerLog(string connectionId, string logFile, int from, int count)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("logFile", logFile);
			methodParameter.AddParameter("from", from);
			methodParameter.AddParameter("count", count);
			return CallServiceWithAnswer<byte[]>(methodParameter);
		}

		public string[] GetFailedAnalyzerDocumentIds(string connectionId, string infoStoreId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("infoStoreId", infoStoreId);
			return CallServiceWithAnswer<string[]>(methodParameter);
		}

		public DatabaseInfoContract GetDatabaseInfo(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<DatabaseInfoContract>(methodParameter);
		}

		/// <summary>
		/// minimumPageCount is a long and minimumFragmentationLevel is an int. No range check
		/// happens here, so values such as 0 and 0 are sent unchanged.
		/// </summary>
		public IndexFragmentationContract[] GetIndexFragmentation(string connectionId, long minimumPageCount, int minimumFragmentationLevel)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("minimumPageCount", minimumPageCount);
			methodParameter.AddParameter("minimumFragmentationLevel", minimumFragmentationLevel);
			return CallServiceWithAnswer<IndexFragmentationContract[]>(methodParameter);
		}

		public void OptimizeIndexes(string connectionId, string[] indexNames)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			// The whole string array goes under one key. A null or empty array reaches
			// AddParameter as it is.
			methodParameter.AddParameter("indexNames", indexNames);
			CallServiceRaw("OptimizeIndexes", methodParameter.GetJsonInput());
		}

		public string[] GetAnalyzerDocumentIds(string connectionId, int count)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("count", count);
			return CallServiceWithAnswer<string[]>(methodParameter);
		}

		public int GetAnalyzerDocumentCountAll(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			// The answer is requested as int. GetAnalyzerFaildDocumentCount below has the same
			// shape, with its name spelled as it stands.
			return CallServiceWithAnswer<int>(methodParameter);
		}

		public int GetAnalyzerFaildDocumentCount(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<int>(methodParameter);
		}

		/// <summary>
		/// This pairs with GetTraceLevel, which sends the same connectionId and traceSwitch keys
		/// and requests an int level back.
		/// </summary>
		public void SetTraceLevel(string connectionId, string traceSwitch, int traceLevel)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("traceSwitch", traceSwitch);
			methodParameter.AddParameter("traceLevel", traceLevel);
			CallServiceRaw("SetTraceLevel", methodParameter.GetJsonInput());
		}

		public int GetTraceLevel(string connectionId, string traceSwitch)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("traceSwitch", traceSwitch);
			return CallServiceWithAnswer<int>(methodParameter);
		}

		/// <summary>
		/// EncryptString and DecryptString take a tenantName instead of a connectionId. Only
		/// EncryptString sends lifeTimeSeconds, which is added as an int.
		/// </summary>
		public string EncryptString(string tenantName, string input, int lifeTimeSeconds)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("tenantName", tenantName);
			methodParameter.AddParameter("input", input);
			methodParameter.AddParameter("lifeTimeSeconds", lifeTimeSeconds);
			return CallServiceWithAnswer<string>(methodParameter);
		}

		public string DecryptString(string tenantName, string input)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("tenantName", tenantName);
			methodParameter.AddParameter("input", input);
			return CallServiceWithAnswer<string>(methodParameter);
		}

		public DocumentToAnalyzeContract[] GetDocumentsToAnalyze(string connectionId, int resultCount)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("resultCount", resultCount);
			return CallServiceWithAnswer<DocumentToAnalyzeContract[]>(methodParameter);
		}

		public CultureInfoContract[] GetSystemCultures()
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			return CallServiceWithAnswer<CultureInfoContract[]>(methodParameter);
		}

		/// <summary>
		/// The ticks array goes in whole under a single key, and the answer is requested as an
		/// array of TimeSpanContract.
		/// </summary>
		public TimeSpanContract[] GetTimeSpanFromTicks(long[] ticks)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("ticks", ticks);
			return CallServiceWithAnswer<TimeSpanContract[]>(methodParameter);
		}

		/// <summary>
		/// A complete TimeSpanContract object is added as one parameter value, and a
		/// TimeSpanContract is requested back.
		/// </summary>
		public TimeSpanContract GetTimeSpanFromTime(TimeSpanContract timeSpan)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("timeSpan", timeSpan);
			return CallServiceWithAnswer<TimeSpanContract>(methodParameter);
		}

		/// <summary>
		/// daysToKeep and the flag are sent as given. Nothing here rejects zero or negative day
		/// counts.
		/// </summary>
		public void CacheCleanUp(string connectionId, int daysToKeep, bool useLastAccesDate)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("daysToKeep", daysToKeep);
			methodParameter.AddParameter("useLastAccesDate", useLastAccesDate);
			CallServiceRaw("CacheCleanUp", methodParameter.GetJsonInput());
		}

		/// <summary>
		/// Like EncryptString and DecryptString, this method is keyed by tenantName rather than
		/// connectionId.
		/// </summary>
		public TokenLoginSettingsContract[] GetTokenSettings(string tenantName)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("tenantName", tenantName);
			return CallServiceWithAnswer<TokenLoginSettingsContract[]>(methodParameter);
		}

		/// <summary>
		/// The URL is passed as a WebServiceUrlContract object rather than a string, and the answer
		/// is requested as bool.
		/// </summary>
		public bool CheckWebServiceUrl(WebServiceUrlContract url)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("url", url);
			return CallServiceWithAnswer<bool>(methodParameter);
		}

		/// <summary>
		/// HealthCheck and GetHealthCheck are identical apart from their names. Within this class,
		/// only the captured MethodBase separates them.
		/// </summary>
		public string HealthCheck()
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			return CallServiceWithAnswer<string>(methodParameter);
		}

		public string GetHealthCheck()
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			return CallServiceWithAnswer<string>(methodParameter);
		}

		public LicenceContract[] GetApplicationLicences(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<LicenceContract[]>(methodParameter);
		}

		public TraceSwitchConfigContract[] GetTraceSwitches(string connectionId)
		{
			MethodBase method = MethodBase.GetCurrentMethod();
			MethodParameter methodParameter = new MethodParameter(method);
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<TraceSwitchConfigContract[]>(methodParameter);
		}

	}
}
