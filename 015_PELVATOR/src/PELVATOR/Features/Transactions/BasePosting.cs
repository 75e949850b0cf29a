/*
 * Base type for a posting line, with typed properties that read and write fields of one TzDataRow.
 * The constructor resolves the account, VAT and cost center from the DataContext providers. It
 * then builds a PostingAmount over the same row, which holds the amounts. Change methods write new
 * values back to the row. Subclasses decide whether VAT applies and react to amount changes
 * through the overridable hooks.
 */
using System;
using System.Data;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    public abstract class BasePosting : IPosting
    {
        public DataContext DataContext { get; }
        public TzDataRow DataRow { get; }
        public Guid Id => DataRow.Guid;
        public string Text { get => DataRow[TzPostingFilter.Zusatztext].StringTrimValue; private set => DataRow[TzPostingFilter.Zusatztext].Value = value; }
        public string FreeCode { get => DataRow[TzPostingFilter.FreieCodierung].StringTrimValue; private set => DataRow[TzPostingFilter.FreieCodierung].Value = value; }
        public bool IsDebit { get => DataRow[TzPostingFilter.XSollHaben].BooleanValue; private set => DataRow[TzPostingFilter.XSollHaben].Value = value; }
        public TzPostingType PostingType { get => (TzPostingType)DataRow[TzPostingFilter.SatzArt].IntValue; protected set => DataRow[TzPostingFilter.SatzArt].Value = (int)value; }
        public int PostingIndex { get => DataRow[TzPostingFilter.BuchungsNr].IntValue; set => DataRow[TzPostingFilter.BuchungsNr].Value = value; }
        public bool IsKeyCurrency => PostingAmount.IsKeyCurrency;
        public PostingAmount PostingAmount { get; }
        public Account Account { get; protected set; }
        public Vat Vat { get; protected set; }
        public CostCenter CostCenter { get; protected set; }
        /// <summary>
        /// Read inside the base constructor, before any subclass constructor body runs, so
        /// overrides must not depend on subclass fields.
        /// </summary>
        protected abstract bool CanVAT { get; }
        public BasePosting(DataContext dataContext, TzDataRow dataRow)
        {
            DataContext = dataContext ?? throw new ArgumentNullException(nameof(dataContext));
            DataRow = dataRow ?? throw new ArgumentNullException(nameof(dataRow));

            // Starts from the default VAT so Vat is set even when VAT is not required or not
            // allowed.
            Vat = Transactions.Vat.CreateDefaultVat();

            Account = dataContext.AccountProvider.FindById(dataRow[TzPostingFilter.AccountFID].IntValue);
            if (dataContext.VatRequired && CanVAT)
            {
                // An ID of -1 with a VAT code means the VAT is given only by code. A detached VAT
                // posting row is then built from this posting's amount, turnover, percent and
                // code.
                if (dataRow[TzPostingFilter.vatFID].IntValue == -1)
                {
                    if (!string.IsNullOrEmpty(dataRow[TzPostingFrnFilter.vatCode].StringTrimValue))
                    {
                        var dr_VatPosting = new TzDataRow(TzTable.VATPostings);
                        dr_VatPosting[TzVATFrnFilter.Betrag].Value = dataRow[TzPostingFilter.Betrag].Value;
                        dr_VatPosting[TzVATFrnFilter.sUmsatz].Value = dataRow[TzPostingFilter.Umsatz].Value;
                        dr_VatPosting[TzVATFrnFilter.fUmsAnteil].Value = dataRow[TzPostingFilter.PercentAmount].Value;
                        dr_VatPosting[TzVATFilter.sBezeichnung].Value = dataRow[TzPostingFrnFilter.vatCode].Value;
                        Vat = new Vat(dr_VatPosting);
                        // Runs only once per row: the gross Betrag becomes the net amount and
                        // Betrag is zeroed. The flag stops a second construction over the same row
                        // from moving the amount again.
                        if (!DataRow[TzPostingFrnFilter.XNettoBetrag].BooleanValue)
                        {
                            DataRow[TzPostingFrnFilter.XNettoBetrag].Value = true;
                            DataRow[TzPostingFrnFilter.fNettoBetrag].Value = DataRow[TzPostingFilter.Betrag].DecimalValue;
                            DataRow[TzPostingFilter.Betrag].Value = 0;
                        }
                    }
                }
                else
                {
                    // Falls back from the VAT ID to the account's default VAT, then to a new
                    // default VAT.
                    Vat = dataContext.VatProvider.FindById(dataRow[TzPostingFilter.vatFID].IntValue) ?? Account?.DefaultVat ?? Transactions.Vat.CreateDefaultVat();
                }
            }
            // A cost center ID that matches nothing falls back to the account's default. With no
            // account this leaves CostCenter null.
            var costCenter = dataContext.CostCenterProvider.FindById(dataRow[TzPostingFilter.iFID_Kost1].IntValue);
            if (costCenter == null)
            {
                costCenter = Account?.DefaultCostCenter;
            }
            CostCenter = costCenter;
            // Built after the net-amount move above, so it reads the adjusted row.
            PostingAmount = new PostingAmount(dataContext, dataRow);
            PostingAmount.SetVat(Vat, false);
            // Subscribed after the initial SetVat, so any change event raised during construction
            // does not reach the handler.
            PostingAmount.AmountChanged += PostingAmount_AmountChanged;
        }
        /// <summary>
        /// Lets a posting be passed wherever a TzDataRow is expected.
        /// </summary>
        public static implicit operator TzDataRow(BasePosting posting) => posting.DataRow;
        public virtual void ChangeAccount(Account account)
        {
            Account = account;
            // A null account writes -1 for the IDs and null for the codes, so the row no longer
            // refers to any account.
            DataRow[TzPostingFilter.AccountFID].Value = account?.DataRow.ID ?? -1;
            DataRow[TzPostingFrnFilter.AccountCode].Value = account?.Code;
            DataRow[TzPostingFrnFilter.Currencycode].Value = account?.Currency.Code;
            DataRow[TzPostingFrnFilter.fExchangeUnit].Value = account?.Currency.Unit;
            DataRow[TzPostingFrnFilter.iFIDCurrency].Value = account?.Currency.DataRow.ID ?? -1;
        }
        public virtual void ChangeAmount(decimal amount) => PostingAmount.ChangeAmount(amount);
        public virtual void ChangeFcAmount(decimal amount, decimal? aboveFcPostingRate = null) => PostingAmount.ChangeFcAmount(amount, aboveFcPostingRate);
        public virtual void ChangeText(string text) => Text = text;
        public virtual void ChangeCostCenter(string costCenterCode)
        {
            var costCenter = DataContext.CostCenterProvider.FindByCode(costCenterCode);
            ChangeCostCenter(costCenter);
        }
        /// <summary>
        /// A null cost center stores -1 and a null code in the row.
        /// </summary>
        public virtual void ChangeCostCenter(CostCenter costCenter) {
            CostCenter = costCenter;
            DataRow[TzPostingFilter.iFID_Kost1].Value = costCenter?.DataRow.ID ?? -1;
            DataRow[TzPostingFrnFilter.Kostenstelle].Value = costCenter?.Code;
        }
        /// <summary>
        /// Writes the row field directly because the IsDebit setter is private.
        /// </summary>
        public virtual void SetDebitCredit(bool isDebit) => DataRow[TzPostingFilter.XSollHaben].Value = isDebit;
        public virtual void SwapSign() => PostingAmount.SwapSign();
        /// <summary>
        /// Does nothing here; only postings that support inclusive amounts override it.
        /// </summary>
        public virtual void SetInclusive(bool isInclusive) { }
        public void ChangeFreeCode(string freeCode) => FreeCode = freeCode;
        public void ChangePostingIndex(int postingIndex) => PostingIndex = postingIndex;
        /// <summary>
        /// Called whenever PostingAmount raises AmountChanged.
        /// </summary>
        protected virtual void PostingAmount_AmountChanged(PostingAmount postingAmount) { }
    }
}
