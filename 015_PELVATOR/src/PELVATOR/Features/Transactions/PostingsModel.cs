/*
 * Turns an ordered array of data rows into linked posting objects and routes edits from the view
 * to them. BuildModel walks the rows once: most rows start a new main Posting, and the remaining
 * rows become CostCenterPostings attached to the most recent main posting. Each row's Tag is set
 * to the object built from it, so the row can be mapped back to its posting. The Change methods
 * either edit the selected posting directly or resolve its main posting first for account, VAT,
 * cost center and debit/credit changes. Amount edits then call AdjustContraPostingIfNeeded to keep
 * a two-line entry balanced.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
  public class PostingsModel
  {
    public DataContext DataContext { get; }
    public IPosting[] Postings { get; }
    public IxtaVik.TzDataRow[] DataRows { get; }

    public static PostingsModel BuildModel(DataContext dataContext, IxtaVik.TzDataRow[] dataRows)
    {
      var postings = new List<IPosting>();
      Posting currentPosting = null;

      for (int i = 0; i < dataRows.Length; i++)
      {
        IxtaVik.TzDataRow dataRow = dataRows[i];
        // Whether a row is a main posting or a cost center line depends only on this filter value,
        // so row order decides which main posting a cost center line belongs to.
        int filter = dataRow[(IxtaVik.TzPostingFilter)8].IntValue;
        if (filter != 8) // PostingType != CCNormal
        {
          currentPosting = new Posting(dataContext, dataRow);
          postings.Add(currentPosting);
          dataRow.Tag = currentPosting;
        }
        else // CostCenter
        {
          // A cost center row that appears before any main row cannot be attached, so the build
          // fails instead of creating an orphan.
          if (currentPosting == null)
          {
            throw new ArgumentNullException("Main posting");
          }

          var costCenter = new CostCenterPosting(dataContext, dataRow, currentPosting);
          currentPosting.CostCenterPostings.Add(costCenter);
          // Cost center postings also go into the flat Postings list, in row order, so index-based
          // lookups see them too.
          postings.Add(costCenter);
          dataRow.Tag = costCenter;
        }
      }
      return new PostingsModel(dataContext, dataRows, postings.ToArray());
    }

    public PostingsModel(DataContext dataContext, IxtaVik.TzDataRow[] dataRows, IPosting[] postings)
    {
      DataContext = dataContext;
      DataRows = dataRows;
      Postings = postings;
    }

    public Posting GetMainPosting(IPosting selectedPosting)
    {
      // A cost center posting resolves to the main posting it was attached to in BuildModel.
      return (selectedPosting as Posting) ?? (selectedPosting as CostCenterPosting).MainPosting;
    }

    public IPosting GetFcPostingBefore(IPosting kcPosting)
    {
      // Returns the nearest earlier posting that is not in key currency, judged by PostingIndex,
      // or null when none precedes it.
      return Postings.Where(p => p.PostingIndex < kcPosting.PostingIndex && !p.IsKeyCurrency).OrderByDescending(p => p.PostingIndex).FirstOrDefault();
    }

    public void ChangeAmount(IPosting selectedPosting, decimal decValue, bool? isDebitEdited = null)
    {
      // isDebitEdited == null => anderes Feld aufgerufen worden durch enter (b_Soll, b_Haben Felder)
      if (isDebitEdited != null && decValue != decimal.Zero) // change DebitCredit
      {
        GetMainPosting(selectedPosting).SetDebitCredit(isDebitEdited.Value);
      }
      selectedPosting.PostingAmount.ChangeAmount(decValue);
      AdjustContraPostingIfNeeded(selectedPosting);
    }
    public void ChangeFcAmount(IPosting selectedPosting, decimal amount)
    {
      // Only key-currency postings borrow the exchange rate of the preceding foreign-currency
      // posting; other postings pass null.
      decimal? fcExchangeRate = selectedPosting.IsKeyCurrency ? GetFcPostingBefore(selectedPosting)?.PostingAmount.ExchangeRate : null;
      selectedPosting.PostingAmount.ChangeFcAmount(amount, fcExchangeRate);
      AdjustContraPostingIfNeeded(selectedPosting);
    }
    public void ChangeRate(IPosting selectedPosting, decimal rate)
    {
      selectedPosting.PostingAmount.ChangeRate(rate);
    }
    public void ChangeText(IPosting selectedPosting, string text)
    {
      selectedPosting.ChangeText(text);
    }
    public void ChangeAccount(IPosting selectedPosting, string code)
    {
      var mainPosting = GetMainPosting(selectedPosting);
      mainPosting.ChangeAccount(code);
    }
    public void ChangeVat(IPosting selectedPosting, string name)
    {
      Posting mainPosting = GetMainPosting(selectedPosting);
      // Maps the displayed VAT name to its code through the provider table, and falls back to an
      // empty code when no row matches.
      string vatCode = this.DataContext.VatProvider.Table.AsEnumerable().Where(dr => dr.GetSafeValue<string>("name", null) == name).Select(dr => dr.GetSafeValue<string>("code", null)).FirstOrDefault() ?? string.Empty;
      mainPosting.ChangeVat(vatCode);
    }
    public void ChangeCostCenter(IPosting selectedPosting, string code)
    {
      var mainPosting = GetMainPosting(selectedPosting);
      mainPosting.ChangeCostCenter(code);
    }

    public void SwapInclusive(IPosting selectedPosting)
    {
      // The new flag is the inverse of the selected posting's flag, but it is applied to the
      // provider and to every posting.
      bool isVatInclusive = !selectedPosting.PostingAmount.IsVatInclusive;
      ChangeInclExclForVAT(isVatInclusive);
    }

    public void ChangeInclExclForVAT(bool isVatInclusive)
    {
      DataContext.VatProvider.ChangeInclExclForVAT(isVatInclusive);

      foreach (var p in Postings)
      {
        p.SetInclusive(isVatInclusive);
      }
    }

    public decimal CalcFCAmount(IPosting kcPosting, IPosting fcPosting)
    {
      decimal fcAmount = IxtaVik.TzFormat.CalcFCAmount(kcPosting.PostingAmount.DisplayAmount, fcPosting.PostingAmount.ExchangeRate, fcPosting.PostingAmount.Unit);
      // When IsKCSwissRounded is set, the computed amount is passed through CalcConvertion before
      // it is returned.
      if (this.DataContext.IsKCSwissRounded)
      {
        fcAmount = IxtaVik.TzFormat.CalcConvertion(fcAmount, true);
      }
      return fcAmount;
    }

    public void AdjustContraPostingIfNeeded(IPosting selectedPosting)
    {
      // Only applies when there are exactly two postings and the first was edited. For example, if
      // the first is debit 100, the second is a key-currency credit and it shows 80, then the
      // second is set to 100.
      if (Postings.Length == 2 && ReferenceEquals(Postings[0], selectedPosting))
      {
        var contraPosting = Postings[1];
        if (selectedPosting.IsDebit != contraPosting.IsDebit &&
            contraPosting.IsKeyCurrency &&
            selectedPosting.PostingAmount.Amount != contraPosting.PostingAmount.Amount)
        {
          contraPosting.PostingAmount.ChangeAmount(selectedPosting.PostingAmount.Amount);
        }
      }
    }
  }

}
