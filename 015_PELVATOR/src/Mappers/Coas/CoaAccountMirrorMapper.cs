/*
 * Maps an account-mirror item onto its tree-view row; beyond the shared fields the base mapper
 * writes, it only sets the referenced account's integer id.
 */
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
  public class CoaAccountMirrorMapper : CoaItemMapper<CoaAccountMirror>
  {
    protected override void OnMap(CoaAccountMirror coaItem, TzDataRow drCoaTreeView, MappingContext mappingContext)
    {
      drCoaTreeView[TzCOATreeViewFilter.ctAccID].Value = mappingContext.IdentityManager.GetIntId(coaItem.Account);
    }
  }
}
