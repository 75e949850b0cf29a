/*
 * Describes a user group with Id, Name, DisplayName and Domain strings, a UserIds array that
 * starts null, and a StringGlobalContract Description.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GroupContract
    {
         public  string Id = default(string);
         public  string Name = default(string);
         public  string DisplayName = default(string);
         public  string Domain = default(string);
         public  string[] UserIds = default(string[]);
         public  StringGlobalContract Description;
    }
}
