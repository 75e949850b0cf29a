namespace ATM
{
    /// <summary>
    /// Plan types
    /// </summary>
    public enum TAFPlanType
    {
        /// <summary>
        /// Account Group
        /// </summary>
        AccGroup,
        /// <summary>
        /// Comment
        /// </summary>
        Comment,
        /// <summary>
        /// Account Copy
        /// </summary>
        AccountCopy,
        /// <summary>
        /// Account
        /// </summary>
        Account,
        /// <summary>
        /// Account Mirror
        /// </summary>
        AccountMirror,
        /// <summary>
        /// Counter
        /// </summary>
        Counter,
        /// <summary>
        /// Result Account
        /// </summary>
        Result,
    }
}
