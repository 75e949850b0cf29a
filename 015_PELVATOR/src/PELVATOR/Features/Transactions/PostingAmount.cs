using System;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    /// <summary>
    /// Die Beträge einer Buchung in ihrer Zeile der Tabelle Posting: Betrag in Buchungswährung (amount), in Fremdwährung
    /// (fcAmount), Kurs je Einheit der Fremdwährung und die MWST (Satz, Anteil, inklusive/exklusive, MWST-Beträge).
    /// Änderungen des Betrags meldet AmountChanged (die Kostenstellenbuchungen folgen ihm).
    /// </summary>
    public class PostingAmount
    {
        readonly DataContext _context;

        public PostingAmount(DataContext context, TzDataRow dataRow)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            DataRow = dataRow ?? throw new ArgumentNullException(nameof(dataRow));
        }

        public event Action<PostingAmount> AmountChanged;

        public TzDataRow DataRow { get; }
        /// <summary>Die Buchung ist in der Buchungswährung des Mandanten (ohne Fremdwährung).</summary>
        public bool IsKeyCurrency
        {
            get
            {
                int currencyFID = DataRow[TzPostingFrnFilter.currencyFID].IntValue;
                return currencyFID <= 0 || currencyFID == _context.ClientCurrencyFID;
            }
        }
        public decimal Amount => DataRow[TzPostingFilter.amount].DecimalValue;
        public decimal FcAmount => DataRow[TzPostingFilter.fcAmount].DecimalValue;
        public decimal Rate => DataRow[TzPostingFilter.exchangeRate].DecimalValue;
        public bool IsVatInclusive => DataRow[TzPostingFilter.isInclusive].BooleanValue;
        public bool IsDebit => DataRow[TzPostingFilter.isDebit].BooleanValue;
        /// <summary>Einheit der Fremdwährung (Kurs je 1 oder je 100 Einheiten).</summary>
        decimal Unit
        {
            get
            {
                decimal unit = DataRow[TzPostingFrnFilter.currencyUnit].DecimalValue;
                return unit <= 0 ? 1 : unit;
            }
        }

        /// <summary>Setzt den Betrag in Buchungswährung; der Fremdwährungsbetrag folgt dem Kurs.</summary>
        public void ChangeAmount(decimal amount)
        {
            DataRow[TzPostingFilter.amount].Value = amount;
            if (IsKeyCurrency)
                DataRow[TzPostingFilter.fcAmount].Value = amount;
            else if (Rate != 0)
                DataRow[TzPostingFilter.fcAmount].Value = Math.Round(amount * Unit / Rate, 2, MidpointRounding.AwayFromZero);
            OnAmountChanged();
        }

        /// <summary>Setzt den Betrag in Fremdwährung (mit dem Kurs aboveFcPostingRate, sonst dem Kurs der Buchung).</summary>
        public void ChangeFcAmount(decimal amount, decimal? aboveFcPostingRate = null)
        {
            if (aboveFcPostingRate.HasValue && aboveFcPostingRate.Value > 0)
                DataRow[TzPostingFilter.exchangeRate].Value = aboveFcPostingRate.Value;
            DataRow[TzPostingFilter.fcAmount].Value = amount;
            DataRow[TzPostingFilter.amount].Value = IsKeyCurrency ? amount : RoundKey(amount * Rate / Unit);
            OnAmountChanged();
        }

        /// <summary>Setzt den Kurs; der Betrag in Buchungswährung folgt dem Fremdwährungsbetrag.</summary>
        public void ChangeRate(decimal rate)
        {
            DataRow[TzPostingFilter.exchangeRate].Value = rate;
            if (!IsKeyCurrency)
                DataRow[TzPostingFilter.amount].Value = RoundKey(FcAmount * rate / Unit);
            else
                DataRow[TzPostingFilter.fcAmount].Value = Amount;
            OnAmountChanged();
        }

        /// <summary>Der MWST-Code der Buchung.</summary>
        public Vat Vat { get; private set; }

        /// <summary>
        /// Merkt sich den MWST-Code; recalculate: Code, Satz, Anteil und inklusive/exklusive in die Buchung übernehmen und
        /// die MWST-Beträge neu rechnen (ohne: die Buchung behält ihre gelesenen Werte).
        /// </summary>
        public void SetVat(Vat vat, bool recalculate)
        {
            Vat = vat ?? Vat.CreateDefaultVat();
            if (!recalculate)
                return;
            DataRow[TzPostingFilter.vatFID].Value = Vat.Id;
            DataRow[TzPostingFilter.vatPercent].Value = Vat.Rate;
            DataRow[TzPostingFilter.vatQuote].Value = Vat.Quote;
            DataRow[TzPostingFilter.isInclusive].Value = Vat.IsInclusive;
            CalculateVat();
        }


        /// <summary>MWST im Betrag enthalten (inklusive) oder dazu (exklusive).</summary>
        public void SetInclusive(bool isInclusive)
        {
            DataRow[TzPostingFilter.isInclusive].Value = isInclusive;
            CalculateVat();
        }

        /// <summary>Kehrt das Vorzeichen aller Beträge um.</summary>
        public void SwapSign()
        {
            DataRow[TzPostingFilter.amount].Value = -Amount;
            DataRow[TzPostingFilter.fcAmount].Value = -FcAmount;
            DataRow[TzPostingFilter.vatAmount].Value = -DataRow[TzPostingFilter.vatAmount].DecimalValue;
            DataRow[TzPostingFilter.vatFcAmount].Value = -DataRow[TzPostingFilter.vatFcAmount].DecimalValue;
            OnAmountChanged();
        }

        /// <summary>Verwirft die MWST-Angaben des bisherigen Kontos (vor dem Übernehmen der Vorgaben eines neuen Kontos).</summary>
        public void ResetUsingValues()
        {
            DataRow[TzPostingFilter.vatFID].Value = -1;
            DataRow[TzPostingFilter.vatPercent].Value = 0m;
            DataRow[TzPostingFilter.vatQuote].Value = 0m;
            DataRow[TzPostingFilter.vatAmount].Value = 0m;
            DataRow[TzPostingFilter.vatFcAmount].Value = 0m;
        }

        /// <summary>Rechnet die MWST-Beträge aus Betrag, Satz, Anteil und inklusive/exklusive.</summary>
        void CalculateVat()
        {
            decimal rate = DataRow[TzPostingFilter.vatPercent].DecimalValue;
            if (DataRow[TzPostingFilter.vatFID].IntValue <= 0 || rate == 0)
            {
                DataRow[TzPostingFilter.vatAmount].Value = 0m;
                DataRow[TzPostingFilter.vatFcAmount].Value = 0m;
                return;
            }
            decimal quote = DataRow[TzPostingFilter.vatQuote].DecimalValue;
            decimal factor = IsVatInclusive ? rate / (100 + rate) : rate / 100;
            if (quote > 0 && quote < 100)
                factor = factor * quote / 100;
            DataRow[TzPostingFilter.vatAmount].Value = RoundVat(Amount * factor);
            DataRow[TzPostingFilter.vatFcAmount].Value = IsKeyCurrency ? RoundVat(Amount * factor) : Math.Round(FcAmount * factor, 2, MidpointRounding.AwayFromZero);
        }

        void OnAmountChanged()
        {
            CalculateVat();
            AmountChanged?.Invoke(this);
        }

        /// <summary>Rundet einen Betrag in Buchungswährung (auf 5 Rappen, wenn der Mandant so rundet).</summary>
        decimal RoundKey(decimal value) => _context.IsKCSwissRounded ? RoundSwiss(value) : Math.Round(value, 2, MidpointRounding.AwayFromZero);
        decimal RoundVat(decimal value) => _context.isVATSwissRounded ? RoundSwiss(value) : Math.Round(value, 2, MidpointRounding.AwayFromZero);
        static decimal RoundSwiss(decimal value) => Math.Round(value * 20, MidpointRounding.AwayFromZero) / 20;
    }
}
