using IxteRio.Messaging.Obbenix;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
	public static class ValueObjectMapperHelper
	{
		#region Address

		/// <summary>
		/// Converts a Obbenix Table row to a AddressMsgDto
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public static AddressMsgDto PartyToAddress(TzDataRow dr)
		{
			var address = new AddressMsgDto
			{
				City = dr[TzPartyFilter.City].StringTrimValue,
				AdrInfo1 = dr[TzPartyFilter.AdrInfo1].StringTrimValue,
				AdrInfo2 = dr[TzPartyFilter.AdrInfo2].StringTrimValue,
				IsoCountryCode = dr[TzPartyFrnFilter.IsoCountry].StringTrimValue,
				ZipCode = dr[TzPartyFilter.ZipCode].StringTrimValue
			};

			return address;
		}

		/// <summary>
		/// Maps a AddressMsgDto to a Obbenix party row
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="address"></param>
		public static void AddressToParty(TzDataRow dr, AddressMsgDto address)
		{
			if (address == null)
				return;

			dr[TzPartyFilter.City].Value = address.City;
			dr[TzPartyFilter.AdrInfo1].Value = address.AdrInfo1;
			dr[TzPartyFilter.AdrInfo2].Value = address.AdrInfo2;
			dr[TzPartyFrnFilter.IsoCountry].Value = address.IsoCountryCode;
			dr[TzPartyFilter.ZipCode].Value = address.ZipCode;
		}
		#endregion

		#region Payterm
		/// <summary>
		/// Converts a Obbenix Table row to a PaymentTermMsgDto
		/// </summary>
		/// <param name="paymentTerm"></param>
		/// <returns></returns>
		public static PaymentTermMsgDto ToPayterm(TzDataRow paymentTerm)
		{
			return new PaymentTermMsgDto
			{
				Code = paymentTerm[TzPayTermFilter.Code].StringTrimValue,
				Description = paymentTerm[TzPayTermFilter.Description].StringTrimValue,
				DueDays = paymentTerm[TzPayTermFilter.NetDays].IntValue
			};
		}
		#endregion

		#region Paymethod
		/// <summary>
		/// Mapps a ObbenixDataRow to PayMethod
		/// </summary>
		/// <param name="pm"></param>
		/// <returns></returns>
		public static PaymethodMsgDto ToPaymethod(TzDataRow pm)
		{
			return new PaymethodMsgDto
			{
				Name = pm[TzPayMethodFilter.PayMethodName].StringTrimValue,
				SummaryAccountCode = pm[TzPayMethodFrnFilter.SummaryAccount].StringTrimValue,
				ClearingNumber = pm[TzPayMethodFrnFilter.BankGiroCustomer].StringTrimValue,
				ObbenixPaymethodType = (ObbenixPaymethodType)pm[TzPayMethodFilter.PayMethodType].Value,
				CreditorIban = pm[TzPayMethodFilter.AccountNumber].StringTrimValue
			};
		}

		/// <summary>
		/// Mapps null-safe an array of PaymethodMsgDto objects to a Obbenix DataTable for processing 
		/// in ProcessQueryAsync.
		/// </summary>
		/// <param name="payMethods"></param>
		/// <param name="personRole"></param>
		/// <returns></returns>
		public static TzDataTable ToDataTable(PaymethodMsgDto[] payMethods, TzPersonRole personRole)
		{
			var tab = new TzDataTable(TzTable.PayMethod);

			if (payMethods == null)
				return tab;

			foreach (var pm in payMethods)
			{
				var row = tab.AddNewRow();
				row[TzPayMethodFilter.PayMethodName].Value = pm.Name;
				row[TzPayMethodFrnFilter.SummaryAccount].Value = pm.SummaryAccountCode;
				row[TzPayMethodFrnFilter.BankGiroCustomer].Value = pm.ClearingNumber;
				row[TzPayMethodFilter.PayMethodPersonRole].Value = (int)personRole;
				row[TzPayMethodFilter.PayMethodType].Value = (int)pm.ObbenixPaymethodType;
				row[TzPayMethodFilter.AccountNumber].Value = pm.CreditorIban;
			}


			return tab;
		}
		#endregion

		#region CompanyContactData

		/// <summary>
		/// Maps.c. from party to Contactdata
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public static ContactDataMsgDto PartyToCompanyContactData(TzDataRow dr)
		{
			var contact = new ContactDataMsgDto()
			{
				CompanyEMail = dr[TzPartyFilter.EMail].StringTrimValue,
				CompanyPhone = dr[TzPartyFilter.Phone].StringTrimValue,
				Fax = dr[TzPartyFilter.Fax].StringTrimValue,
				CompanyHomepage = dr[TzPartyFilter.Homepage].StringTrimValue,
			};
			return contact;
		}

		/// <summary>
		/// Maps.c. from contactDtoc too party
		/// </summary>
		/// <param name="dr"></param>
		/// <param name="contact"></param>
		public static void CompanyContactDataToParty(TzDataRow dr, ContactDataMsgDto contact)
		{
			if (contact == null)
				return;

			dr[TzPartyFilter.EMail].Value = contact.CompanyEMail;
			dr[TzPartyFilter.Phone].Value = contact.CompanyPhone;
			dr[TzPartyFilter.Fax].Value = contact.Fax;
			dr[TzPartyFilter.Homepage].Value = contact.CompanyHomepage;
		}
		#endregion

		#region Person

		/// <summary>
		/// Converts a Obbenix Table row to a PersonMsgDto
		/// </summary>
		/// <param name="currPerson"></param>
		/// <returns></returns>
		public static PersonMsgDto ToPerson(TzDataRow currPerson)
		{
			return new PersonMsgDto
			{
				Email = currPerson[TzPersonFilter.Email].StringTrimValue,
				FirstName = currPerson[TzPersonFilter.FirstName].StringTrimValue,
				LastName = currPerson[TzPersonFilter.LastName].StringTrimValue,
				MiddleName = currPerson[TzPersonFilter.MiddleName].StringTrimValue,
				MobilePhone = currPerson[TzPersonFilter.Mobile].StringTrimValue,
				Phone = currPerson[TzPersonFilter.Phone].StringTrimValue,
				Salutation = currPerson[TzPersonFilter.Salutation].StringTrimValue,
				Title = currPerson[TzPersonFilter.Title].StringTrimValue,

			};
		}

		/// <summary>
		/// Mapps a ObbenixPersonMsgDtoto a Topaldatarow.
		/// </summary>
		/// <param name="person"></param>
		/// <returns></returns>
		public static TzDataRow ToDataRow(PersonMsgDto person)
		{
			var currPerson = new TzDataRow(TzTable.Person);
			currPerson[TzPersonFilter.PersonOKK].Value = 1; // Write only primary, currently, see Obbenix Doku
			if (person == null)
				return currPerson;

			currPerson[TzPersonFilter.Email].Value = person.Email;
			currPerson[TzPersonFilter.FirstName].Value = person.FirstName;
			currPerson[TzPersonFilter.LastName].Value = person.LastName;
			currPerson[TzPersonFilter.MiddleName].Value = person.MiddleName;
			currPerson[TzPersonFilter.Mobile].Value = person.MobilePhone;
			currPerson[TzPersonFilter.Phone].Value = person.Phone;
			currPerson[TzPersonFilter.Salutation].Value = person.Salutation;
			currPerson[TzPersonFilter.Title].Value = person.Title;

			return currPerson;
		}
		#endregion
	}
}
