/*
 * Internal contract for one mapping step that runs against a MappingContext.
 */
namespace Obbenix.Core.Migration.Target.Mappers
{
    using Obbenix.Core.Migration.Mappers;

    internal interface IDataSetMapper
    {
        void Map( MappingContext mappingContext );
    }
}
