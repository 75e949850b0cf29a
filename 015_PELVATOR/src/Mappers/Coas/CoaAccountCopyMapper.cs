/*
 * Maps an account-copy item onto its tree-view row, adding only the referenced account's integer
 * id to the shared fields the base mapper fills.
 */
using IxtaVik;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
  public class CoaAccountCopyMapper : CoaItemMapper<CoaAccountCopy>
  {
    protected override void OnMap(CoaAccountCopy coaItem, TzDataRow drCoaTreeView, MappingContext mappingContext)
    {
      drCoaTreeView[TzCOATreeViewFilter.ctAccID].Value = mappingContext.IdentityManager.GetIntId(coaItem.Account);
    }
  }
}
