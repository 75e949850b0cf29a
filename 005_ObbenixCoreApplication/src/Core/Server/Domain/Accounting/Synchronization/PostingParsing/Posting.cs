using System;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public class Posting : IPosting
    {
        /// <summary>
        /// Дата проводки.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Код счета.
        /// </summary>
        public string AccountCode { get; set; }

        /// <summary>
        /// Код НДС.
        /// </summary>
        public string VatCode { get; set; }

        /// <summary>
        /// Описание проводки.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Сумма.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Сумма в валюте.
        /// </summary>
        public decimal? FcAmount { get; set; }

        /// <summary>
        /// Код валюты.
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Признак дебитная проводка.
        /// </summary>
        public bool IsDebit { get; set; }
        /// <summary>
        /// Сальдо.
        /// </summary>
        public decimal? Balance { get; set; }
        /// <summary>
        /// Сальдо в валюте.
        /// </summary>
        public decimal? FcBalance { get; set; }
        /// <summary>
        /// Почленный дебит в валюте.
        /// </summary>
        public decimal? FcDebit { get; set; }
        /// <summary>
        /// Почленный кредит в валюте.
        /// </summary>
        public decimal? FcCredit { get; set; }

        /// <summary>
        /// Курс обмена.
        /// </summary>
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// Признак правильность проводки.
        /// </summary>
        public bool IsValid { get; set; }
    }
}
