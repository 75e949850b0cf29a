/*
 * Maps a result item; its tree-view row carries only the shared fields written by the base mapper.
 */
using IxtaVik;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
    public class CoaResultMapper : CoaItemMapper<CoaResult>
    {
        protected override void OnMap(CoaResult coaItem, TzDataRow drCoaTreeView, MappingContext mappingContext)
        {

        }
    }

}
