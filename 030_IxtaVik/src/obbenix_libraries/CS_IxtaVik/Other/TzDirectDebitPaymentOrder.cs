/*
 * Builds one direct debit order from a header record, the postal records in the order they are
 * added, and a closing total record. All of them are stamped with the same due date, order number
 * and customer number. ToString joins them in that order.
 */
namespace IxtaVik {
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Summary description for TzDirectDebitPaymentOrder.
	/// </summary>
	public class TzDirectDebitPaymentOrder {
		int								m_orderNum;
		TzDirectDebitHeaderReacord		m_headerRecord = new TzDirectDebitHeaderReacord();
		TzDirectDebitTotalRecord		m_totalRecord = new TzDirectDebitTotalRecord();
		List<TzDirectDebitPostalRecord> m_records = new List<TzDirectDebitPostalRecord>();
		DateTime						m_dueDate = DateTime.Now;
		string							m_customerNum = string.Empty;

		public TzDirectDebitPaymentOrder(DateTime dueDate, int orderNum, string customerNum) {
			this.m_dueDate = dueDate;
			this.m_orderNum = orderNum;
			this.m_customerNum = customerNum;
			
			// The header keeps serial number 0, and the records start at 1.
			m_headerRecord.TransactionSerialNum = 0;
			m_headerRecord.DueDate = this.m_dueDate;
			m_headerRecord.OrderNum = this.m_orderNum;		
			m_headerRecord.CustomerNum = this.m_customerNum;
			
			m_totalRecord.DueDate = this.m_dueDate;					
			m_totalRecord.OrderNum = this.m_orderNum;
			m_totalRecord.CustomerNum = this.m_customerNum;
		}

		public DateTime DueDate {
			get { return this.m_dueDate; }
		}

		public void AddRecord(TzDirectDebitPostalRecord record) {
			record.DueDate = this.m_dueDate;
			record.OrderNum = this.m_orderNum;
			record.CustomerNum = this.m_customerNum;		

			this.m_records.Add(record);

			// Serial numbers follow insertion: after three AddRecord calls the records hold 1, 2
			// and 3, and the total record holds 4.
			record.TransactionSerialNum = this.m_records.Count;

			m_totalRecord.TotalAmount = m_totalRecord.TotalAmount + record.Amount;
			// Currency is copied from each added record in turn, so the total record carries the
			// last record's currency.
			m_totalRecord.Currency = record.Currency;
			m_totalRecord.NumberOfTransaction = this.m_records.Count;
			m_totalRecord.TransactionSerialNum = this.m_records.Count + 1;
		}
		public override string ToString() {
			string retVal = m_headerRecord.ToString();
			foreach(TzDirectDebitPostalRecord rec in m_records) {
				retVal += rec.ToString();
			}
			retVal += m_totalRecord.ToString();

			return retVal;
		}
	}
}
