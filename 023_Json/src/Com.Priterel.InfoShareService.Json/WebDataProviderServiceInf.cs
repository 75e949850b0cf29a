/*
 * Client stub for the WebDataProvider interface. Each constructor configures the base URL through
 * a SetBaseURL overload and sets interfaceName. Each public method packs its connection id and
 * request contract into a MethodParameter and returns the typed answer from CallServiceWithAnswer.
 * The MethodParameter is built from MethodBase.GetCurrentMethod(), so it receives the reflection
 * info of the wrapper method being called. Every method sends and receives the same contract type.
 */
using System.Reflection;

namespace Com.Priterel.InfoShareService.Json {
	public class WebDataProviderServiceInf : ServiceBase
	{
		/// <summary>
		/// The three constructors differ only in which SetBaseURL overload they call; each then
		/// sets the same interface name.
		/// </summary>
		public WebDataProviderServiceInf(string baseURL) {
			SetBaseURL(baseURL);
			this.interfaceName = "WebDataProvider";
		}
		public WebDataProviderServiceInf(string baseURL, bool windowsAuthentication)
		{
			SetBaseURL(baseURL, windowsAuthentication);
			this.interfaceName = "WebDataProvider";
		}
		public WebDataProviderServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
		{
			SetBaseURL(baseURL, windowsAuthentication, useNtlm);
			this.interfaceName = "WebDataProvider";
		}
		public WDP_ProcessDataInitContract ProcessDataInit(string connectionId, WDP_ProcessDataInitContract processDataInit) {
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			// Parameter names are literal strings, so renaming a C# parameter leaves the sent name
			// unchanged.
			mp.AddParameter("connectionId", connectionId);
			mp.AddParameter("processDataInit", processDataInit);

			// The generic argument fixes the type the answer is returned as, matching the request
			// contract.
			return CallServiceWithAnswer<WDP_ProcessDataInitContract>(mp);
		}
		public WDP_ProcessDataInitContract ProcessDataAutoComplete(string connectionId, WDP_ProcessDataInitContract processDataInit) {
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter("connectionId", connectionId);
			// This reuses the init contract type and the name processDataInit rather than a
			// separate autocomplete type.
			mp.AddParameter("processDataInit", processDataInit);

			return CallServiceWithAnswer<WDP_ProcessDataInitContract>(mp);
		}
		public WDP_ProcessDataValidateContract ProcessDataValidate(string connectionId, WDP_ProcessDataValidateContract processDataValidate) {
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter("connectionId", connectionId);
			mp.AddParameter("processDataValidate", processDataValidate);

			return CallServiceWithAnswer<WDP_ProcessDataValidateContract>(mp);
		}
		public WDP_ProcessDataGetExternalListContract ProcessDataGetExternalList(string connectionId, WDP_ProcessDataGetExternalListContract processDataGetExternalList) {
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter("connectionId", connectionId);
			mp.AddParameter("processDataGetExternalList", processDataGetExternalList);

			return CallServiceWithAnswer<WDP_ProcessDataGetExternalListContract>(mp);
		}
		public WDP_ProcessDataDocumentArchivedContract ProcessDataDocumentArchived(string connectionId, WDP_ProcessDataDocumentArchivedContract processDataDocumentArchived) {
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter("connectionId", connectionId);
			mp.AddParameter("processDataDocumentArchived", processDataDocumentArchived);

			return CallServiceWithAnswer<WDP_ProcessDataDocumentArchivedContract>(mp);
		}
	}
}
