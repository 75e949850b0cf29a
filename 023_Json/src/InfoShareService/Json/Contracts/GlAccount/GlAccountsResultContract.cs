/*
 * Returns a GlAccounts array, which starts null, together with a RequestResult and a
 * HasEditedEntries flag.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GlAccountsResultContract
    {
         public  RequestResultContract RequestResult;
         public  bool HasEditedEntries = default(bool);
         public  GlAccountContract[] GlAccounts = default(GlAccountContract[]);
    }
}
