/*
 * The main posting line, which can have VAT and owns the list of cost center split lines. Changing
 * the cost center rebuilds the splits from the center's methods. Changing the debit flag, sign,
 * text or amount is passed on to every split, so that each split keeps its percentage of the main
 * amount. The main row itself keeps no cost center.
 */
using System.Collections.Generic;
using System.Data;
using IxtaVik;
namespace PelvaTor.Features.Transactions
{
    public class Posting : BasePosting
    {
        public List<CostCenterPosting> CostCenterPostings { get; } = new List<CostCenterPosting>();
        public Posting(DataContext dataContext, TzDataRow dataRow) : base(dataContext, dataRow)
        {
            DataRow.Tag = this;
        }
        protected override bool CanVAT => true;
        /// <summary>
        /// An unknown code gives a null account, and the account is then cleared.
        /// </summary>
        public void ChangeAccount(string accountCode) => ChangeAccount(DataContext.AccountProvider.FindByCode(accountCode));
        public void ChangeVat(string vatCode) => ChangeVat(DataContext.VatProvider.FindByCode(vatCode));
        public override void ChangeAccount(Account account)
        {
            // The currency ID is read before the base call overwrites it, so a currency change can
            // be detected.
            var currencyPre = DataRow[TzPostingFrnFilter.iFIDCurrency].IntValue;
            base.ChangeAccount(account);
            var currencyPost = account?.Currency.DataRow.ID ?? -1;
            PostingAmount.ResetUsingValues();
            // VAT and cost center are reset first and the account defaults are applied afterwards.
            // This stops settings from the old account being carried over.
            ChangeVat(Transactions.Vat.CreateDefaultVat());
            ChangeCostCenter(Transactions.CostCenter.CreateDefaultCostCenter());
            // The rate changes only when the currency ID changes: the new currency's first rate is
            // used, or 1 when the account is null.
            if(currencyPre != currencyPost) PostingAmount.ChangeRate(account?.Currency.Rates[0].Rate ?? 1);
            if (account != null)//用科目默认设置填充表格
            {
                if (DataContext.VatRequired) ChangeVat(account.DefaultVat);
                ChangeCostCenter(account.DefaultCostCenter);
            }
        }
        public override void ChangeCostCenter(CostCenter costCenter)
        {
            // Existing splits are dropped before new ones are built from the new center.
            CostCenterPostings.Clear();
            base.ChangeCostCenter(costCenter);
            // The main row's cost center fields are cleared after the base call, so only the split
            // rows carry cost center data.
            DataRow[TzPostingFilter.iFID_Kost1].Value = -1;
            DataRow[TzPostingFrnFilter.Kostenstelle].Value = string.Empty;
            if (costCenter?.Id > 0)
            {
                // A center with no methods gets one method covering itself at 100, so one split
                // takes the full amount. For example, methods of 60 and 40 on an amount of 1000
                // give splits of 600 and 400.
                var methods = costCenter.Methods.Length == 0 ? new[] { new CostCenterMethod(costCenter, 100) } : costCenter.Methods;
                foreach (var method in methods)
                {
                    var costPosting = new CostCenterPosting(DataContext, null, this);
                    costPosting.ChangeCostCenter(method.CostCenter, method.Percent);
                    CostCenterPostings.Add(costPosting);
                }
            }
        }
        public override void ChangeText(string text)
        {
            base.ChangeText(text);
            foreach (var costPosting in CostCenterPostings) costPosting.ApplyText();
        }
        public void ChangeVat(Vat vat)
        {
            if (!CanVAT)
            {
                vat = Transactions.Vat.CreateDefaultVat();
            }
            Vat = vat;
            PostingAmount.SetVat(Vat, true);
        }
        public override void SetInclusive(bool isInclusive) => PostingAmount.SetInclusive(isInclusive);
        public override void SetDebitCredit(bool isDebit)
        {
            base.SetDebitCredit(isDebit);
            foreach (var postingCost in CostCenterPostings) postingCost.SetDebitCredit(isDebit);
        }
        public override void SwapSign()
        {
            base.SwapSign();
            //取反其他数据
            foreach (var postingCost in CostCenterPostings) postingCost.SwapSign();
        }
        /// <summary>
        /// Brings every split into line with the main posting's debit flag, account and text, then
        /// works out its amount again from its percent.
        /// </summary>
        public void ApplyChanges()
        {
            foreach (var postingCost in CostCenterPostings)
            {
                if (postingCost.IsDebit != IsDebit) postingCost.SetDebitCredit(IsDebit);
                if (postingCost.Account != Account) postingCost.ChangeAccount(Account);
                if (postingCost.Text != Text) postingCost.ApplyText();
                postingCost.ApplyAmount();
            }

        }

        /// <summary>
        /// Keeps each split's amount at its percent of the new main amount.
        /// </summary>
        protected override void PostingAmount_AmountChanged(PostingAmount postingAmount)
        {
            //修改分摊行的金额
            foreach (var postingCost in CostCenterPostings) postingCost.ApplyAmount();
        }
    }
}
