/*
 * Fields shared by source and database postings. PostingComparer reads Id, Amount, IsDebit and
 * ReferenceNumber from these.
 */
using System;

namespace Obbenix.Core.Common.Reconciliation.Entities;

public abstract class Posting
{
    public string Id { get; set; }
    /// <summary>
    /// Amount and AmountFc are kept apart; which one a database posting is compared by depends on
    /// DbPosting.IsKeyCurrency.
    /// </summary>
    public decimal Amount { get; set; }
    public decimal AmountFc { get; set; }
    public bool IsDebit { get; set; }
    public decimal ExchangeRate { get; set; }
    public string CurrencyCode { get; set; }
    public string ReferenceNumber { get; set; }
    public string PartyName { get; set; }
    public int PersonRole { get; set; }
    public DateTime ValueDate { get; set; }
    public DateTime Date { get; set; }
    public string Text { get; set; }
    public string RemittanceInfo { get; set; }
}
