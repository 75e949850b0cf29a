/*
 * Split line that carries one share of a main Posting's amount to a cost center, as a percentage
 * of the main amount. It has no VAT and is marked as a cost separation. The main posting drives it
 * by calling ApplyAmount, ApplyText and SetDebitCredit when it changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    public class CostCenterPosting : BasePosting
    {
        /// <summary>
        /// A null mainPosting throws ArgumentNullException inside CreateDataRow, before the base
        /// constructor runs.
        /// </summary>
        public CostCenterPosting(DataContext dataProvider, TzDataRow dataRow, Posting mainPosting) : base(dataProvider, CreateDataRow(dataRow, mainPosting?.DataRow))
        {
            MainPosting = mainPosting;
            PostingType = TzPostingType.CostSeparation;
            // Takes the starting percent from the existing amounts, so a split loaded from an
            // existing row keeps its share.
            CalcCostPercent(MainPosting.PostingAmount.Amount);
            DataRow.Tag = this;
        }
        protected override bool CanVAT => false;
        public Posting MainPosting { get; }
        public decimal CostPercent { get; private set; }
        public void ChangeCostCenter(CostCenter costCenter, decimal percent)
        {
            ChangeCostCenter(costCenter);
            CostPercent = percent;
            ApplyAmount();
        }
        /// <summary>
        /// A percent of 25 on a main amount of 200 gives 50.
        /// </summary>
        public void ApplyAmount() => PostingAmount.ChangeAmount(MainPosting.PostingAmount.Amount * CostPercent / 100);
        public void ApplyText() => ChangeText(MainPosting.Text);
        /// <summary>
        /// An amount of 50 against a main amount of 200 gives 25. A main amount of zero gives 0 and
        /// avoids dividing by zero.
        /// </summary>
        public void CalcCostPercent(decimal amount) => CostPercent = amount == 0 ? 0 : PostingAmount.Amount * 100 / amount;
        public override void ChangeCostCenter(CostCenter costCenter)
        {
            base.ChangeCostCenter(costCenter);
            // A null cost center, or one with ID -1, takes this split out of the main posting's
            // list.
            if ((costCenter?.DataRow.ID ?? -1) == -1)
            {
                MainPosting.CostCenterPostings.Remove(this);
            }
        }
        static TzDataRow CreateDataRow(TzDataRow dataRow, TzDataRow mainDataRow)
        {
            if (mainDataRow == null)
            {
                throw new ArgumentNullException(nameof(mainDataRow));
            }
            if (dataRow == null)
            {
                // A new split row is imported from the main row using the table's primary filter,
                // and then gets its own Guid.
                dataRow = new TzDataRow(mainDataRow.TableEnum);
                dataRow.Import(mainDataRow, mainDataRow.TableInfo.FilterPrimary);
                dataRow.Guid = Guid.NewGuid();
            }
            return dataRow;
        }
    }
}
