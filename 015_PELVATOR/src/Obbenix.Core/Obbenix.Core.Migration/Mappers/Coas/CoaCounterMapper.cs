/*
 * Maps a counter item. Besides the shared tree-view fields, it writes one dlatCounterDetail row
 * per counter detail straight into the data set. Each detail row points at the counter through
 * cdCOAFID and at the counted item through cdCOAFF, and carries its add flag. A counter without
 * details produces only its tree-view row.
 */
using System;
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
  class CoaCounterMapper : CoaItemMapper<CoaCounter>
  {
    protected override void OnMap(CoaCounter coaItem, TzDataRow drCoaTreeView, MappingContext mappingContext)
    {
      foreach (CoaCounter.CounterDetail detail in coaItem.CounterDetails)
      {
        TzDataRow drCounterDetail = new TzDataRow((Enum)TzTable.dlatCounterDetail);
        drCounterDetail.ID = mappingContext.IdentityManager.GetIntId(detail);
        drCounterDetail[TzCounterDetailFilter.cdCOAFID].Value = mappingContext.IdentityManager.GetIntId(coaItem);
        drCounterDetail[TzCounterDetailFilter.cdCOAFF].Value = mappingContext.IdentityManager.GetIntId(detail.CoaItem);
        drCounterDetail[TzCounterDetailFilter.cdIsAdd].Value = detail.IsAdd;
        AddToDataSet(drCounterDetail, mappingContext.DataSet);
      }
    }
  }
}
