/*
 * Turns each chart of accounts in the model into a latCOA row and flattens its item tree into
 * dlatCOATreeView rows, then exports both tables into the mapping context's data set. Each item is
 * routed by its runtime type to one of seven per-type mappers held as fields. Some of these
 * mappers write account or counter-detail rows into the data set during the walk, while the walk
 * itself sets the chart, group and predecessor links.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Target.Mappers;

namespace Obbenix.Core.Migration.Mappers.Coas
{
  public class CoaDataSetMapper : IDataSetMapper
  {
    public void Map(MappingContext mappingContext)
    {
      TzDataTable t_latCOA = new TzDataTable((Enum)TzTable.latCOA);
      TzDataTable dlatCOATreeView = new TzDataTable((Enum)TzTable.dlatCOATreeView);
      foreach (Coa coa in mappingContext.Model.Coas)
      {
        TzDataRow drCOA = t_latCOA.AddNewRow();
        drCOA.ID = mappingContext.IdentityManager.GetIntId(coa);
        drCOA[TzCOAFilter.ctName].Value = coa.Name;
        drCOA[TzCOAFilter.ctIsMaster].Value = coa.IsMaster;
        drCOA[TzCOAFilter.ctCreationDate].Value = coa.CreationDate;
        //erst werden rekursiv alle Row-Objekte bestimmt und dann in den dlatCOATreeView exportiert
        dlatCOATreeView.Rows.AddRows(MapCoaTree(coa.CoaItems, coa, null, mappingContext));
      }
      dlatCOATreeView.ExportPrimaryToDataSet(mappingContext.DataSet);
      t_latCOA.ExportPrimaryToDataSet(mappingContext.DataSet);
    }

    /// <summary>
    /// Die Row-Objekte für den dlatCOATreeView werden rekursiv für den gesamten Baum der CoaItems ermittelt
    /// </summary>
    /// <param name="coaItems"></param>
    /// <param name="coa"></param>
    /// <param name="group">Die übergeordnete Gruppe</param>
    /// <param name="mappingContext"></param>
    /// <returns></returns>
    private List<TzDataRow> MapCoaTree(IEnumerable<CoaItem> coaItems, Coa coa, CoaItem group, MappingContext mappingContext)
    {
      List<TzDataRow> rows = new List<TzDataRow>();
      CoaItem before = null;
      foreach (CoaItem coaItem in coaItems)
      {
        // Predecessor links only chain siblings of the same account area: when the area changes,
        // the item gets 0 as its predecessor. For siblings A and B in area 1 followed by C in area
        // 2, A gets 0, B gets A's id and C gets 0 again.
        if (before != null && before.ItemInfo.AccountArea != coaItem.ItemInfo.AccountArea)
        {
          before = null;
        }
        
        // The dynamic cast makes the MapCoaItem overload be chosen at run time by the item's
        // actual type; an item type matching none of the seven overloads fails at that binding.
        dynamic row = MapCoaItem((dynamic)coaItem, mappingContext);
        row[TzCOATreeViewFilter.ctCOAFID].Value = mappingContext.IdentityManager.GetIntId(coa);
        row[TzCOATreeViewFilter.ctCOATIDGroupFID].Value = group == null ? 0 : mappingContext.IdentityManager.GetIntId(group);
        row[TzCOATreeViewFilter.ctCOATIDBeforeFID].Value = before == null ? 0 : mappingContext.IdentityManager.GetIntId(before);
        rows.Add(row);
        before = coaItem;

        // Children are appended right after their group's row, so rows come out in pre-order, and
        // the next sibling's predecessor is the group itself.
        if (coaItem is CoaGroup)
        {
          rows.AddRange(MapCoaTree((coaItem as CoaGroup).CoaItems, coa, coaItem, mappingContext));
        }
      }
      return rows;
    }

    #region Mapping verschiedener CoaItem-Arten unterscheiden

    private TzDataRow MapCoaItem(CoaAccount item, MappingContext mappingContext)
    {
      return _accountMapper.Map(item, mappingContext);
    }

    private TzDataRow MapCoaItem(CoaAccountMirror item, MappingContext mappingContext)
    {
      return _accountMirrorMapper.Map(item, mappingContext);
    }

    private TzDataRow MapCoaItem(CoaAccountCopy item, MappingContext mappingContext)
    {
      return _accountCopyMapper.Map(item, mappingContext);
    }

    private TzDataRow MapCoaItem(CoaGroup item, MappingContext mappingContext)
    {
      return _groupMapper.Map(item, mappingContext);
    }

    private TzDataRow MapCoaItem(CoaResult item, MappingContext mappingContext)
    {
      return _resultMapper.Map(item, mappingContext);
    }

    private TzDataRow MapCoaItem(CoaComment item, MappingContext mappingContext)
    {
      return _commentMapper.Map(item, mappingContext);
    }

    private TzDataRow MapCoaItem(CoaCounter item, MappingContext mappingContext)
    {
      return _counterMapper.Map(item, mappingContext);
    }

    #endregion

    #region Mapper

    /// <summary>
    /// These mappers live as long as this instance, so state such as the account mapper's set of
    /// added accounts is shared across all charts mapped in one Map call.
    /// </summary>
    private CoaAccountMapper _accountMapper = new CoaAccountMapper();
    private CoaAccountCopyMapper _accountCopyMapper = new CoaAccountCopyMapper();
    private CoaAccountMirrorMapper _accountMirrorMapper = new CoaAccountMirrorMapper();
    private CoaGroupMapper _groupMapper = new CoaGroupMapper();
    private CoaCommentMapper _commentMapper = new CoaCommentMapper();
    private CoaResultMapper _resultMapper = new CoaResultMapper();
    private CoaCounterMapper _counterMapper = new CoaCounterMapper();

    #endregion
  }
}
