/*
 * Lists the placeholder names for client and date values. Each member's TzDSStringAlias names the
 * member itself, a data source (CurrentClient, or Current_Date for date), the column read there
 * and one or more alias strings.
 */
namespace IxtaVik
{
    public enum TzBaseStringAliases
    {
        /// <summary>
        /// clientNum lists three alias strings and clientStreet two; every other member lists one.
        /// </summary>
        [TzAliasLocName(534407, "Client#")]
        [TzLocalizationAttribute(534400, "Client Number", null)]
        [TzDSStringAlias(TzBaseStringAliases.clientNum, "CurrentClient", "code", "Client#","ClientNum","Mandanten - Nr.")]
        clientNum,

        [TzAliasLocName(534408, "ClientName")]
        [TzLocalizationAttribute(534401, "Client Name", null)]
        [TzDSStringAlias(TzBaseStringAliases.clientName, "CurrentClient", "name", "ClientName")]
        clientName,

        /// <summary>
        /// ClienStreet is used as written in TzAliasLocName and appears in the alias list beside
        /// ClientStreet.
        /// </summary>
        [TzAliasLocName(534409, "ClienStreet")]
        [TzLocalizationAttribute(534402, "Client Address", null)]
        [TzDSStringAlias(TzBaseStringAliases.clientStreet, "CurrentClient", "street", "ClienStreet","ClientStreet")]
        clientStreet,

        [TzAliasLocName(534410, "ClientZip")]
        [TzLocalizationAttribute(534403, "Client Country/ZIP", null)]
        [TzDSStringAlias(TzBaseStringAliases.clientZIP, "CurrentClient", "zip", "ClientZip")]
        clientZIP,

        [TzAliasLocName(534411, "ClientCity")]
        [TzLocalizationAttribute(534404, "Client City", null)]
        [TzDSStringAlias(TzBaseStringAliases.clientCity, "CurrentClient", "city", "ClientCity")]
        clientCity,

        [TzAliasLocName(534412, "ClientCurrency")]
        [TzLocalizationAttribute(534405, "Client Key Currency Code", null)]
        [TzDSStringAlias(TzBaseStringAliases.clientCurrency, "CurrentClient", "currency", "ClientCurrency")]
        clientCurrency,

        [TzAliasLocName(534413, "date")]
        [TzLocalizationAttribute(534406, "Current Date", null)]
        [TzDSStringAlias(TzBaseStringAliases.date, "Current_Date", "date", "date")]
        date

    }
}
