/*
 * Names the item types a tree can hold, each member but None carrying a localization attribute
 * with a number and a display text.
 */
namespace IxtaVik
{
    public enum TzTreeItemType
    {
        None = 0,

        /// <summary>
        /// Attribute numbers don't follow declaration order: Account has value 1 and key 22001,
        /// while AccountCopy has value 5 and key 22002.
        /// </summary>
        [TzLocalization(22001, "Account")]
        Account,

        [TzLocalization(22003, "Account Group")]
        AccountGroup,
     
        [TzLocalization(22005, "Counter")]
        Counter,
     
        [TzLocalization(22006, "Mirror Account")]
        AccountMirror,

        [TzLocalization(22002, "Account Copy")]
        AccountCopy,

        [TzLocalization(22007, "Result")]
        Result,

        [TzLocalization(22004, "Commentary Line")]
        Comment
    }
}
