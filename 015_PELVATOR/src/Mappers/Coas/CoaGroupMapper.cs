/*
 * Maps a group item onto its tree-view row using only the shared fields the base mapper writes.
 */
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
  public class CoaGroupMapper : CoaItemMapper<CoaGroup>
  {
    protected override void OnMap(CoaGroup coaItem, TzDataRow drCoaTreeView, MappingContext mappingContext)
    {
    }
  }
}
