/*
 * Generic transaction whose postings must be Posting subtypes; ExchangeRate starts at one rather
 * than zero.
 */
using System;

namespace Obbenix.Core.Common.Reconciliation.Entities;

public abstract class Transaction<T>
    where T : Posting
{
    public string Id { get; set; }
    public DateTime Date { get; set; }
    public decimal Amount { get; set; }
    public decimal AmountFc { get; set; }
    public decimal ExchangeRate { get; set; } = decimal.One;
    public bool IsDebit { get; set; }
    public string CurrencyCode { get; set; }
    public bool Confirmed { get; set; }
    
    public T[] Postings { get; set; }
}
