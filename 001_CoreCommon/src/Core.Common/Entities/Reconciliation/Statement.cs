/*
 * Generic statement header: period, opening and closing balances, account identifiers and
 * transactions of type T. The balances are nullable, and StatementComparer compares them as
 * nullable decimals.
 */
using System;

namespace Obbenix.Core.Common.Reconciliation.Entities;

public abstract class Statement<T>
{
    public DateTime DateFrom { get; set; }
    public DateTime DateUntil { get; set; }
    public decimal? BalanceFrom { get; set; }
    public decimal? BalanceUntil { get; set; }
    public string AccountNumber { get; set; }
    public string IBAN { get; set; }

    public string CurrencyCode { get; set; } = string.Empty;
    public bool IsKeyCurrency { get; set; } = true;

    public T[] Transactions { get; set; }
}
