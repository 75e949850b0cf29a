/*
 * Assigns explicit integers 0 to 7, so reordering members never changes their numbers.
 */
namespace IxtaVik
{
    public enum TzCOAMode
    {
        None = 0, Account = 1, 
        AccountGroup = 2, AccountCopy = 3, 
        AccountMirror = 4, Comment = 5, 
        Counter = 6, Result = 7 
    }
}
