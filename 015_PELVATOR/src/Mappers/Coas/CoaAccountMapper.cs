/*
 * Maps an account item to its tree-view row. The first time a given account is met, it also builds
 * a separate account row and adds it straight to the mapping context's data set. The tree-view row
 * always gets the account id, so several items pointing at one account each link to it, while the
 * account table receives that account only once.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
  public class CoaAccountMapper : CoaItemMapper<CoaAccount>
  {
    /// <summary>
    /// Sorgt dafür, dass der Account nicht zweimal hinzugefügt wird
    /// </summary>
    private HashSet<Account> _addedAccounts = new HashSet<Account>();

    protected override void OnMap(CoaAccount coaItem, TzDataRow drCoaTreeView, MappingContext mappingContext)
    {
      drCoaTreeView[TzCOATreeViewFilter.ctAccID].Value = mappingContext.IdentityManager.GetIntId(coaItem.Account);
      if (_addedAccounts.Add(coaItem.Account))
      {
        TzDataRow drAccount = new TzDataRow((Enum)TzTable.latAccount);
        drAccount.ID = mappingContext.IdentityManager.GetIntId(coaItem.Account);
        drAccount[TzAccountFilter.actTypeFID].Value = coaItem.Account.AccTypeFID;
        drAccount[TzAccountFilter.actCOAFID].Value = mappingContext.IdentityManager.GetIntId(coaItem);
        drAccount[TzAccountFilter.actCCFID].Value = mappingContext.IdentityManager.GetIntId(coaItem.Account.CostCenter);
        drAccount[TzAccountFilter.actCurrencyFID].Value = mappingContext.IdentityManager.GetIntId(coaItem.Account.Currency);
        drAccount[TzAccountFilter.actCCRequired].Value = coaItem.Account.IsCcRequired;
        drAccount[TzAccountFilter.actMoneyAccount].Value = coaItem.Account.IsMoneyAcc;
        drAccount[TzAccountFilter.actNoAccDetails].Value = coaItem.Account.NoAccDetails;
        drAccount[TzAccountFilter.actNoDirectPosting].Value = coaItem.Account.NoDirectPosting;
        drAccount[TzAccountFilter.actNoZeroPrint].Value = coaItem.Account.NoZeroPrint;
        drAccount[TzAccountFilter.actStartingBalance].Value = coaItem.Account.StartingBalance;
        drAccount[TzAccountFilter.actStartingBalanceCC].Value = coaItem.Account.StartingBalanceFC;
        drAccount[TzAccountFilter.actVATFID].Value = mappingContext.IdentityManager.GetIntId(coaItem.Account.Vat);
        AddToDataSet(drAccount, mappingContext.DataSet);
      }
    }
  }
}
