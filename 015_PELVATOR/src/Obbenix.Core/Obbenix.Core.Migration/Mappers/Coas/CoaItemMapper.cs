/*
 * Base class for the per-type mappers of chart-of-accounts items. Map builds a dlatCOATreeView row
 * keyed by the item's integer id and copies the fields all item types share from ItemInfo, plus
 * the item type. It then hands the row to OnMap for type-specific fields and returns it without
 * adding it to any table, leaving that to the caller. AddToDataSet lets subclasses write extra
 * rows directly into the data set.
 */
using System;
using System.Data;
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
  public abstract class CoaItemMapper<T> where T : CoaItem
  {
    public TzDataRow Map(T coaItem, MappingContext mappingContext)
    {
      TzDataRow drCoaTreeView = new TzDataRow((Enum)TzTable.dlatCOATreeView);
      drCoaTreeView.ID = mappingContext.IdentityManager.GetIntId(coaItem);
      drCoaTreeView[TzCOATreeViewFilter.ctAccountAreaFID].Value = mappingContext.IdentityManager.GetIntId(coaItem.ItemInfo.AccountArea);
      drCoaTreeView[TzCOATreeViewFilter.ctCompareFID].Value = mappingContext.IdentityManager.GetIntId(coaItem.ItemInfo.CompareItem);
      drCoaTreeView[TzCOATreeViewFilter.ctCode].Value = coaItem.ItemInfo.Code;
      drCoaTreeView[TzCOATreeViewFilter.ctName2].Value = coaItem.ItemInfo.Name;
      drCoaTreeView[TzCOATreeViewFilter.ctName2Info].Value = coaItem.ItemInfo.Name2;
      drCoaTreeView[TzCOATreeViewFilter.ctName2UsageFormular].Value = coaItem.ItemInfo.Name2usage;
      drCoaTreeView[TzCOATreeViewFilter.ctIsCredit].Value = coaItem.ItemInfo.IsCredit;
      drCoaTreeView[TzCOATreeViewFilter.ctIsInvisible].Value = coaItem.ItemInfo.IsInvisible;
      drCoaTreeView[TzCOATreeViewFilter.ctLinesBefore].Value = coaItem.ItemInfo.LinesBefore;
      drCoaTreeView[TzCOATreeViewFilter.ctNoAccBalance].Value = coaItem.ItemInfo.NoAccBalance;
      drCoaTreeView[TzCOATreeViewFilter.ctPageBefore].Value = coaItem.ItemInfo.PageBefore;
      drCoaTreeView[TzCOATreeViewFilter.ctRemark].Value = coaItem.ItemInfo.Remarks;
      drCoaTreeView[TzCOATreeViewFilter.ctType].Value = (int)coaItem.Type;
      OnMap(coaItem, drCoaTreeView, mappingContext);
      return drCoaTreeView;
    }
    protected abstract void OnMap(T coaItem, TzDataRow drCoaTreeView, MappingContext mappingContext);
    protected void AddToDataSet(TzDataRow dr, DataSet ds)
    {
      // The first row of a given table creates that table in the data set from the row; later rows
      // are appended to the existing table using the primary filter.
      if (ds.Tables.Contains(dr.TableName))
      {
        dr.ExportToDataRow(ds.Tables[dr.TableName], dr.TableInfo.FilterPrimary, -1);
      }
      else
      {
        ds.Tables.Add(dr.ExportPrimaryToDataTable());
      }
    }
  }

}
