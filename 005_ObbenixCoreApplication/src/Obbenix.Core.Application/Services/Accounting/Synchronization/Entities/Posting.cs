/*
 * Base class for postings, with the fields shared by source, target and result postings. These
 * include date, account and VAT codes, text, debit flag, amount, the nullable FcAmount and
 * ExchangeRate, currency, party and reference. It has only settable properties and no logic.
 */
using Obbenix.Core.Application.Services.Accounting;
using System;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.Entities
{
	public abstract class Posting : IPosting
	{
		public DateTime Date { get; set; }
		public string AccountCode { get; set; }
		public string VatCode { get; set; }
		public string Text { get; set; }
		public bool IsDebit { get; set; }
		public decimal Amount { get; set; }
		public decimal? FcAmount { get; set; }
		public decimal? ExchangeRate { get; set; }
		public string CurrencyCode { get; set; }
		public string PartyName { get; set; }
		public int PersonRole { get; set; }
		public DateTime ValueDate { get; set; }
		public string ReferenceNumber { get; set; }
	}
}
