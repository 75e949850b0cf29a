/*
 * Invoice header data that postings refer to: numbers, text, party, date, totals in local and
 * foreign currency, currency, exchange rate and VAT code. Party, in the same file, holds a party's
 * number and its free-form number. Both types are set once in the constructor and are read-only
 * afterwards.
 */
using System;

using Obbenix.Core.Domain.Shared.ValueObjects;

using IxtaVik;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class Invoice : ValueObject
    {
        public Invoice(
            Guid id,
            int num,
            string freeNum,
            string text,
            TzPersonRole personRole,
            Party party,
            DateTime date,
            decimal totalAmount,
            decimal totalForeignAmount,
            Currency currency,
            ExchangeRate exchangeRate,
            Vat vat)
        {
            Id = id;
            Num = num;
            FreeNum = freeNum;
            Text = text;
            PersonRole = personRole;
            Party = party;
            Date = date;
            TotalAmount = totalAmount;
            TotalForeignAmount = totalForeignAmount;
            Currency = currency;
            ExchangeRate = exchangeRate;
            Vat = vat;
        }

        public Guid Id { get; }

        public int Num { get; }

        public string FreeNum { get; }

        public string Text { get; }

        public TzPersonRole PersonRole { get; }

        public Party Party { get; }

        public DateTime Date { get; }

        public decimal TotalAmount { get; }

        public decimal TotalForeignAmount { get; }

        public Currency Currency { get; }

        public ExchangeRate ExchangeRate { get; }

        public Vat Vat { get; }

        /// <summary>
        /// Placeholder built anew on each read: an empty Guid, zero numbers and totals, empty
        /// strings, DateTime.MinValue, the receivable role, and the Empty forms of Party, Currency,
        /// ExchangeRate (rate 1) and Vat (id -1).
        /// </summary>
        public static Invoice Empty => new Invoice(
            Guid.Empty,
            0,
            string.Empty,
            string.Empty,
            TzPersonRole.ptReceivable,
            Party.Empty,
            DateTime.MinValue,
            decimal.Zero,
            decimal.Zero,
            Currency.Empty,
            ExchangeRate.Empty,
            Vat.Empty);
    }

    public class Party : ValueObject
    {
        public Party(int number, string freeNum)
        {
            Num = number;
            FreeNum = freeNum;
        }

        public int Num { get; }

        public string FreeNum { get; }

        /// <summary>
        /// Placeholder with number 0 and an empty free-form number.
        /// </summary>
        public static Party Empty => new Party(0, string.Empty);
    }
}
