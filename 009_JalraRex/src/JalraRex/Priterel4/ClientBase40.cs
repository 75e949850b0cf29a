/*
 * Wraps a SOAP service channel so callers can invoke its remote operations either with plain
 * arguments or with message objects. Operations come in two shapes. Some pass their arguments
 * straight to base.Channel. Others have a request message class: the public overload copies its
 * arguments into a new request and dispatches it through the interface member, which forwards it
 * to base.Channel, and the synchronous overload then unwraps the single result field from the
 * response. Each call builds its own request, so the methods share no state beyond the channel
 * held by ClientBase, and exceptions from the channel are not caught here.
 */
using System.ComponentModel;
using System.ServiceModel;
using System.Threading.Tasks;

namespace JalraRex.Priterel4
{
    public partial class KXWebService40SoapClient : ClientBase<KXWebService40Soap>, KXWebService40Soap
    {


        /// <summary>
        /// Builds a fresh request from the four arguments and returns only the unwrapped result
        /// array; the arguments are copied as given, so null strings or a null accessOperationIDs
        /// array reach the service unchanged.
        /// </summary>
        public SUserGroup[] GetAllUserGroupsWithRights(string userGuid, string schemaLanguage, string protectionDomainName, string[] accessOperationIDs)
        {
            GetAllUserGroupsWithRightsRequest inValue = new GetAllUserGroupsWithRightsRequest();
            inValue.userGuid = userGuid;
            inValue.schemaLanguage = schemaLanguage;
            inValue.protectionDomainName = protectionDomainName;
            inValue.accessOperationIDs = accessOperationIDs;
            // Casting this to the interface is required because the request-taking member is an
            // explicit interface implementation and is only reachable through an interface
            // reference; without the cast there is no public overload accepting a request object.
            GetAllUserGroupsWithRightsResponse retVal = ((KXWebService40Soap)(this)).GetAllUserGroupsWithRights(inValue);
            // The response is dereferenced directly, so a null response would throw a
            // NullReferenceException here rather than return null.
            return retVal.GetAllUserGroupsWithRightsResult;
        }

        /// <summary>
        /// The Advanced editor-browsable state keeps this request-based member out of default
        /// IntelliSense listings; it is the step that hands the prepared message to the channel.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetAllUserGroupsWithRightsResponse> KXWebService40Soap.GetAllUserGroupsWithRightsAsync(GetAllUserGroupsWithRightsRequest request)
        {
            // The task comes straight from the channel without being awaited, so any fault
            // surfaces only when the caller awaits it.
            return base.Channel.GetAllUserGroupsWithRightsAsync(request);
        }

        /// <summary>
        /// Unlike the synchronous overload, this returns a task of the whole response wrapper, so
        /// the caller must read GetAllUserGroupsWithRightsResult after awaiting.
        /// </summary>
        public Task<GetAllUserGroupsWithRightsResponse> GetAllUserGroupsWithRightsAsync(string userGuid, string schemaLanguage, string protectionDomainName, string[] accessOperationIDs)
        {
            GetAllUserGroupsWithRightsRequest inValue = new GetAllUserGroupsWithRightsRequest();
            inValue.userGuid = userGuid;
            inValue.schemaLanguage = schemaLanguage;
            inValue.protectionDomainName = protectionDomainName;
            inValue.accessOperationIDs = accessOperationIDs;
            // Routes through the explicit async member, which returns the channel's task
            // unchanged; the request is fully built before that call.
            return ((KXWebService40Soap)(this)).GetAllUserGroupsWithRightsAsync(inValue);
        }


        /// <summary>
        /// Operations without a request message class take their arguments directly and return the
        /// channel's result as is, with no wrapping or unwrapping; the Async twin likewise returns
        /// the channel's task unchanged.
        /// </summary>
        public bool IsLoggedIn(string userGuid)
        {
            return base.Channel.IsLoggedIn(userGuid);
        }

        public Task<bool> IsLoggedInAsync(string userGuid)
        {
            return base.Channel.IsLoggedInAsync(userGuid);
        }

        /// <summary>
        /// Takes no user token or arguments; the answer comes entirely from the service.
        /// </summary>
        public bool IsTwoFactorAuthenticationEnabled()
        {
            return base.Channel.IsTwoFactorAuthenticationEnabled();
        }

        public Task<bool> IsTwoFactorAuthenticationEnabledAsync()
        {
            return base.Channel.IsTwoFactorAuthenticationEnabledAsync();
        }

        /// <summary>
        /// Uses the same direct forwarding as the other two-factor query; the two flags are
        /// separate calls, so reading both costs two round trips.
        /// </summary>
        public bool IsTwoFactorAuthenticationCaseSensitive()
        {
            return base.Channel.IsTwoFactorAuthenticationCaseSensitive();
        }

        public Task<bool> IsTwoFactorAuthenticationCaseSensitiveAsync()
        {
            return base.Channel.IsTwoFactorAuthenticationCaseSensitiveAsync();
        }

        /// <summary>
        /// Forwards the prepared request to the channel and returns the full response; the public
        /// overload below builds the request and extracts GetPropertyTypePluginListResult from it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPropertyTypePluginListResponse KXWebService40Soap.GetPropertyTypePluginList(GetPropertyTypePluginListRequest request)
        {
            return base.Channel.GetPropertyTypePluginList(request);
        }

        /// <summary>
        /// Example: GetPropertyTypePluginList("g", "de-DE", "en-US", true) fills userGuid,
        /// currentCulture, currentUICulture and excludeSystemOnly with those values, sends the
        /// request, and returns the plugin array from the response.
        /// </summary>
        public SPropertyTypePlugin[] GetPropertyTypePluginList(string userGuid, string currentCulture, string currentUICulture, bool excludeSystemOnly)
        {
            GetPropertyTypePluginListRequest inValue = new GetPropertyTypePluginListRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.excludeSystemOnly = excludeSystemOnly;
            // Uses the same dispatch-and-unwrap sequence as the other wrapped operations: the
            // interface member sends the request, and only the result field is handed back.
            GetPropertyTypePluginListResponse retVal = ((KXWebService40Soap)(this)).GetPropertyTypePluginList(inValue);
            return retVal.GetPropertyTypePluginListResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetPropertyTypePluginListResponse> KXWebService40Soap.GetPropertyTypePluginListAsync(GetPropertyTypePluginListRequest request)
        {
            return base.Channel.GetPropertyTypePluginListAsync(request);
        }

        /// <summary>
        /// The async form returns the whole response, and its request fields match the synchronous
        /// overload one to one.
        /// </summary>
        public Task<GetPropertyTypePluginListResponse> GetPropertyTypePluginListAsync(string userGuid, string currentCulture, string currentUICulture, bool excludeSystemOnly)
        {
            GetPropertyTypePluginListRequest inValue = new GetPropertyTypePluginListRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.excludeSystemOnly = excludeSystemOnly;
            return ((KXWebService40Soap)(this)).GetPropertyTypePluginListAsync(inValue);
        }


        /// <summary>
        /// Sends the whole property type object and both culture names directly, and passes the
        /// string the service returns back unchanged.
        /// </summary>
        public string CreatePropertyType(string userGuid, SPropertyTypeExt propertyType, string currentCulture, string currentUICulture)
        {
            return base.Channel.CreatePropertyType(userGuid, propertyType, currentCulture, currentUICulture);
        }

        public Task<string> CreatePropertyTypeAsync(string userGuid, SPropertyTypeExt propertyType, string currentCulture, string currentUICulture)
        {
            return base.Channel.CreatePropertyTypeAsync(userGuid, propertyType, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Returns the service's boolean as is; a false result is not turned into an exception
        /// here.
        /// </summary>
        public bool UpdatePropertyType(string userGuid, SPropertyTypeExt propertyType, string currentCulture, string currentUICulture)
        {
            return base.Channel.UpdatePropertyType(userGuid, propertyType, currentCulture, currentUICulture);
        }

        public Task<bool> UpdatePropertyTypeAsync(string userGuid, SPropertyTypeExt propertyType, string currentCulture, string currentUICulture)
        {
            return base.Channel.UpdatePropertyTypeAsync(userGuid, propertyType, currentCulture, currentUICulture);
        }

        /// <summary>
        /// Deletion is addressed by propertyTypeID together with the user token only.
        /// </summary>
        public bool DeletePropertyType(string userGuid, string propertyTypeID)
        {
            return base.Channel.DeletePropertyType(userGuid, propertyTypeID);
        }

        public Task<bool> DeletePropertyTypeAsync(string userGuid, string propertyTypeID)
        {
            return base.Channel.DeletePropertyTypeAsync(userGuid, propertyTypeID);
        }

        /// <summary>
        /// Hands the request to the channel unchanged and returns the full response for the public
        /// overload to unwrap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPropertyTypesResponse KXWebService40Soap.GetPropertyTypes(GetPropertyTypesRequest request)
        {
            return base.Channel.GetPropertyTypes(request);
        }

        /// <summary>
        /// The PropertyTypeEditEnum value is copied into the request's editMode field, and the
        /// result is the array from GetPropertyTypesResult.
        /// </summary>
        public SPropertyTypeExt[] GetPropertyTypes(string userGuid, string currentCulture, string currentUICulture, PropertyTypeEditEnum editMode)
        {
            GetPropertyTypesRequest inValue = new GetPropertyTypesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.editMode = editMode;
            GetPropertyTypesResponse retVal = ((KXWebService40Soap)(this)).GetPropertyTypes(inValue);
            return retVal.GetPropertyTypesResult;
        }

        /// <summary>
        /// Returns the channel's task for the full response; no unwrapping happens on the async
        /// path.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetPropertyTypesResponse> KXWebService40Soap.GetPropertyTypesAsync(GetPropertyTypesRequest request)
        {
            return base.Channel.GetPropertyTypesAsync(request);
        }

        /// <summary>
        /// Returns the task of the full GetPropertyTypesResponse, so callers read
        /// GetPropertyTypesResult themselves after awaiting.
        /// </summary>
        public Task<GetPropertyTypesResponse> GetPropertyTypesAsync(string userGuid, string currentCulture, string currentUICulture, PropertyTypeEditEnum editMode)
        {
            GetPropertyTypesRequest inValue = new GetPropertyTypesRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            inValue.editMode = editMode;
            return ((KXWebService40Soap)(this)).GetPropertyTypesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPropertyTypeResponse KXWebService40Soap.GetPropertyType(GetPropertyTypeRequest request)
        {
            return base.Channel.GetPropertyType(request);
        }

        /// <summary>
        /// Although it looks up by a single propertyTypeName, the result is an array of
        /// SPropertyTypeExt taken from GetPropertyTypeResult; GetPropertyTypeForID below returns a
        /// single object instead.
        /// </summary>
        public SPropertyTypeExt[] GetPropertyType(string userGuid, string propertyTypeName, string uiCulture)
        {
            GetPropertyTypeRequest inValue = new GetPropertyTypeRequest();
            inValue.userGuid = userGuid;
            inValue.propertyTypeName = propertyTypeName;
            inValue.uiCulture = uiCulture;
            GetPropertyTypeResponse retVal = ((KXWebService40Soap)(this)).GetPropertyType(inValue);
            return retVal.GetPropertyTypeResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetPropertyTypeResponse> KXWebService40Soap.GetPropertyTypeAsync(GetPropertyTypeRequest request)
        {
            return base.Channel.GetPropertyTypeAsync(request);
        }

        public Task<GetPropertyTypeResponse> GetPropertyTypeAsync(string userGuid, string propertyTypeName, string uiCulture)
        {
            GetPropertyTypeRequest inValue = new GetPropertyTypeRequest();
            inValue.userGuid = userGuid;
            inValue.propertyTypeName = propertyTypeName;
            inValue.uiCulture = uiCulture;
            return ((KXWebService40Soap)(this)).GetPropertyTypeAsync(inValue);
        }

        /// <summary>
        /// Looks up by ID rather than by name, and returns one SPropertyTypeExt directly from the
        /// channel without a request wrapper.
        /// </summary>
        public SPropertyTypeExt GetPropertyTypeForID(string userGuid, string propertyTypeID, string uiCulture)
        {
            return base.Channel.GetPropertyTypeForID(userGuid, propertyTypeID, uiCulture);
        }

        public Task<SPropertyTypeExt> GetPropertyTypeForIDAsync(string userGuid, string propertyTypeID, string uiCulture)
        {
            return base.Channel.GetPropertyTypeForIDAsync(userGuid, propertyTypeID, uiCulture);
        }

        /// <summary>
        /// The new name travels as an SStringGlobal object, while the category itself is addressed
        /// by propertyCategoryID.
        /// </summary>
        public bool UpdatePropertyCategory(string userGuid, string propertyCategoryID, SStringGlobal propertyCategoryName, string currentCulture, string currentUICulture)
        {
            return base.Channel.UpdatePropertyCategory(userGuid, propertyCategoryID, propertyCategoryName, currentCulture, currentUICulture);
        }

        public Task<bool> UpdatePropertyCategoryAsync(string userGuid, string propertyCategoryID, SStringGlobal propertyCategoryName, string currentCulture, string currentUICulture)
        {
            return base.Channel.UpdatePropertyCategoryAsync(userGuid, propertyCategoryID, propertyCategoryName, currentCulture, currentUICulture);
        }

        public bool DeletePropertyCategory(string userGuid, string propertyCategoryID)
        {
            return base.Channel.DeletePropertyCategory(userGuid, propertyCategoryID);
        }

        public Task<bool> DeletePropertyCategoryAsync(string userGuid, string propertyCategoryID)
        {
            return base.Channel.DeletePropertyCategoryAsync(userGuid, propertyCategoryID);
        }

        /// <summary>
        /// A single category fetch goes straight to the channel, whereas the list variant below
        /// goes through a request wrapper.
        /// </summary>
        public SPropertyCategory GetPropertyCategory(string userGuid, string propertyCategoryID, string currentCulture, string currentUICulture)
        {
            return base.Channel.GetPropertyCategory(userGuid, propertyCategoryID, currentCulture, currentUICulture);
        }

        public Task<SPropertyCategory> GetPropertyCategoryAsync(string userGuid, string propertyCategoryID, string currentCulture, string currentUICulture)
        {
            return base.Channel.GetPropertyCategoryAsync(userGuid, propertyCategoryID, currentCulture, currentUICulture);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPropertyCategoryListResponse KXWebService40Soap.GetPropertyCategoryList(GetPropertyCategoryListRequest request)
        {
            return base.Channel.GetPropertyCategoryList(request);
        }

        /// <summary>
        /// Only three arguments are copied into the request, and the result is the category array
        /// from GetPropertyCategoryListResult.
        /// </summary>
        public SPropertyCategory[] GetPropertyCategoryList(string userGuid, string currentCulture, string currentUICulture)
        {
            GetPropertyCategoryListRequest inValue = new GetPropertyCategoryListRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            GetPropertyCategoryListResponse retVal = ((KXWebService40Soap)(this)).GetPropertyCategoryList(inValue);
            return retVal.GetPropertyCategoryListResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetPropertyCategoryListResponse> KXWebService40Soap.GetPropertyCategoryListAsync(GetPropertyCategoryListRequest request)
        {
            return base.Channel.GetPropertyCategoryListAsync(request);
        }

        public Task<GetPropertyCategoryListResponse> GetPropertyCategoryListAsync(string userGuid, string currentCulture, string currentUICulture)
        {
            GetPropertyCategoryListRequest inValue = new GetPropertyCategoryListRequest();
            inValue.userGuid = userGuid;
            inValue.currentCulture = currentCulture;
            inValue.currentUICulture = currentUICulture;
            return ((KXWebService40Soap)(this)).GetPropertyCategoryListAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetAllPropertyTypeLanguagesResponse KXWebService40Soap.GetAllPropertyTypeLanguages(GetAllPropertyTypeLanguagesRequest request)
        {
            return base.Channel.GetAllPropertyTypeLanguages(request);
        }

        /// <summary>
        /// The request carries only userGuid, so that token is the only input this call sends.
        /// </summary>
        public SPropertyTypeLanguages[] GetAllPropertyTypeLanguages(string userGuid)
        {
            GetAllPropertyTypeLanguagesRequest inValue = new GetAllPropertyTypeLanguagesRequest();
            inValue.userGuid = userGuid;
            GetAllPropertyTypeLanguagesResponse retVal = ((KXWebService40Soap)(this)).GetAllPropertyTypeLanguages(inValue);
            return retVal.GetAllPropertyTypeLanguagesResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetAllPropertyTypeLanguagesResponse> KXWebService40Soap.GetAllPropertyTypeLanguagesAsync(GetAllPropertyTypeLanguagesRequest request)
        {
            return base.Channel.GetAllPropertyTypeLanguagesAsync(request);
        }

        public Task<GetAllPropertyTypeLanguagesResponse> GetAllPropertyTypeLanguagesAsync(string userGuid)
        {
            GetAllPropertyTypeLanguagesRequest inValue = new GetAllPropertyTypeLanguagesRequest();
            inValue.userGuid = userGuid;
            return ((KXWebService40Soap)(this)).GetAllPropertyTypeLanguagesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetSchemaLanguagesResponse KXWebService40Soap.GetSchemaLanguages(GetSchemaLanguagesRequest request)
        {
            return base.Channel.GetSchemaLanguages(request);
        }

        /// <summary>
        /// Copies schemaCulture and uiCulture alongside the user token and returns the
        /// SCultureString entries from GetSchemaLanguagesResult.
        /// </summary>
        public SCultureString[] GetSchemaLanguages(string userGuid, string schemaCulture, string uiCulture)
        {
            GetSchemaLanguagesRequest inValue = new GetSchemaLanguagesRequest();
            inValue.userGuid = userGuid;
            inValue.schemaCulture = schemaCulture;
            inValue.uiCulture = uiCulture;
            GetSchemaLanguagesResponse retVal = ((KXWebService40Soap)(this)).GetSchemaLanguages(inValue);
            return retVal.GetSchemaLanguagesResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetSchemaLanguagesResponse> KXWebService40Soap.GetSchemaLanguagesAsync(GetSchemaLanguagesRequest request)
        {
            return base.Channel.GetSchemaLanguagesAsync(request);
        }

        /// <summary>
        /// Builds the same three-field request as the synchronous overload but returns the task of
        /// the whole response without unwrapping it.
        /// </summary>
        public Task<GetSchemaLanguagesResponse> GetSchemaLanguagesAsync(string userGuid, string schemaCulture, string uiCulture)
        {
            GetSchemaLanguagesRequest inValue = new GetSchemaLanguagesRequest();
            inValue.userGuid = userGuid;
            inValue.schemaCulture = schemaCulture;
            inValue.uiCulture = uiCulture;
            return ((KXWebService40Soap)(this)).GetSchemaLanguagesAsync(inValue);
        }
    }
}
