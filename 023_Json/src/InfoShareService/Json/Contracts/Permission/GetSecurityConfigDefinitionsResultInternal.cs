/*
 * Holds an array of SecurityConfigDefinitionContract; the array is null, not empty, until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSecurityConfigDefinitionsResultInternal
    {
         public  SecurityConfigDefinitionContract[] GetSecurityConfigDefinitionsResult = default(SecurityConfigDefinitionContract[]);
    }
}
