using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Data;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// Class that represents any parties class attributes.
    /// </summary>
    public class PartyDataView
    {
        public int partyID { get; set; }
        /// <summary>
        /// A unique number assigned to the customer or supplier when the client defines/ assigns them.
        /// </summary>
        public int partyNum { get; set; }
        /// <summary>
        /// Could be used for sorting purposes of the parties.
        /// </summary>
        public string freePartyNum { get; set; }
        public string shortName { get; set; }
        public string name { get; set; }
        public string address1 { get; set; }
        public string country { get; set; }
        public string zip { get; set; }
        public string city { get; set; }
        /// <summary>
        /// Flag for identifying a customer if true. False for not identifying.
        /// </summary>
        public bool isHaveDebtor { get; set; }
        /// <summary>
        /// Flag for identifying a supplier.
        /// </summary>
        public bool isHaveCreditor { get; set; }
        public bool isPrivate { get; set; }
        public string language { get; set; }
        public string telephone { get; set; }
        public string telefax { get; set; }
        public string email { get; set; }
        public string remarks { get; set; }
        public string address2 { get; set; }
        public string web { get; set; }
        public string addressBlock { get; set; }
        public string line1 { get; set; }
        public string line2 { get; set; }
        /// <summary>
        /// Customer Number by which the debtor is identified by the client at the supplier’s site.
        /// </summary>
        public string ourCustomerNum { get; set; }
        public DateTime modifyDate { get; set; }
        public string userName { get; set; }
        public string personFirstName { get; set; }
        public string personMiddleName { get; set; }
        /// <summary>
        /// Surname of the contact person of the party.
        /// </summary>
        public string personLastName { get; set; }
        public string personJobTitle { get; set; }
        public string personTelephone { get; set; }
        public string personMobile { get; set; }
        public string personEmail { get; set; }
        public string personSalutation { get; set; }
        public string personTitle { get; set; }
        public string personTitleSuffix { get; set; }

        /// <summary>
        /// Party’s default country
        /// </summary>
        public int countryFID { get; set; }
        /// <summary>
        /// Party’s default language
        /// </summary>
        public int languageFID { get; set; }
        public string debtorFreeCode { get; set; }
        public string creditorFreeCode { get; set; }
        /// <summary>
        /// Value added tax number of the party.
        /// </summary>
        public string uid { get; set; }
        public int debtorPaymethodFID { get; set; }
        public int debtorPayTermFID { get; set; }
        public int debtorAccountFID { get; set; }
        public bool isInactivDebtor { get; set; }
        public int creditorPaymethodFID { get; set; }
        public int creditorPayTermFID { get; set; }
        public int creditorAccountFID { get; set; }
        public bool creditorNoDefaultVAT { get; set; }
        public bool isInactivCreditor { get; set; }
        public int rank { get; set; }
    }
}
