namespace IxtaVik
{
    /// <summary>
    /// Defines postings variation
    /// </summary>
    public enum TzPostingType
    {
        /// <summary>
        /// No specified posting variation
        /// </summary>
        None = 0,
        /// <summary>
        /// Compound posting no linked to invoice (or linked to transaction)
        /// </summary>
        Compound = 1,
        /// <summary>
        /// Compound posting linked to invoice
        /// </summary>
        Invoice = 2,
        /// <summary>
        /// Payment posting
        /// </summary>
        Payment = 3,
        /// <summary>
        /// Payment of difference posting
        /// </summary>
        WriteOff = 4,
        /// <summary>
        /// Discount posting
        /// </summary>
        Discount = 5,
        /// <summary>
        /// Fee posting
        /// </summary>
        Fee = 6,
        /// <summary>
        /// Difference posting
        /// </summary>
        Difference = 7,
        /// <summary>
        /// Sub posting. Messages not accepted!
        /// </summary>
        SubPosting = 8
    }
}
