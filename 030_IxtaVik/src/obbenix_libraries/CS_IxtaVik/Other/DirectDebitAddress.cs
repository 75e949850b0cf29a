/*
 * Holds one payer's name, extra description and address for a direct debit, and renders them as
 * one fixed-width block through TzDirectDebitRecord.GetStrFixLen.
 */
namespace IxtaVik {
	using System;

	/// <summary>
	/// Summary description for DirectDebitAddress.
	/// </summary>
	public class DirectDebitAddress {
		private string m_street;
		private string m_postalCode;
		private string m_city;
		private string m_lastFirstName;
		private string m_additionalDescription;

		public DirectDebitAddress() {
			m_lastFirstName = string.Empty;
			m_additionalDescription = string.Empty;
			m_street = string.Empty;
			m_postalCode = string.Empty;
			m_city = string.Empty;
		}		    		
		/// <summary>
		/// The name and description getters trim, while Street, PostalCode and City return the
		/// value exactly as set.
		/// </summary>
		public string LastFirstName {
			get { return this.m_lastFirstName.Trim(); }
			set { this.m_lastFirstName = value; }
		}
		
		public string AdditionalDescription {
			get { return this.m_additionalDescription.Trim(); }
			set { this.m_additionalDescription = value; }
		}		

		public string Street {
			get { return this.m_street; }
			set { this.m_street = value; }
		}

		public string PostalCode {
			get { return this.m_postalCode; }
			set { this.m_postalCode = value;}
		}

		public string City {
			get { return this.m_city; }
			set { this.m_city = value; }
		}		
		/// <summary>
		/// Each field is trimmed and requested at widths 35, 35, 35, 10 and 25 in that order, 140
		/// characters together.
		/// </summary>
		public override string ToString() {
			return 
				TzDirectDebitRecord.GetStrFixLen(this.m_lastFirstName.Trim(), 35, " ", true) +
				TzDirectDebitRecord.GetStrFixLen(this.m_additionalDescription.Trim(), 35, " ", true) +
				TzDirectDebitRecord.GetStrFixLen(this.m_street.Trim(), 35, " ", true) +
				TzDirectDebitRecord.GetStrFixLen(this.PostalCode.Trim(), 10, " ", true) +
				TzDirectDebitRecord.GetStrFixLen(this.City.Trim(), 25, " ", true);
		}
	}
}
