/*
 * Queries over the error arrays the comparers return.
 */
using System.Linq;

namespace Obbenix.Core.Common.Reconciliation.Extension;

public static class CompareErrorExtensions
{
    /// <summary>
    /// Matches exact runtime types only, so ContainsError&lt;InvoicePaymentError&gt; never matches
    /// a DoublePayment.
    /// </summary>
    public static bool ContainsError<T>(this CompareError[] currentErrors) => currentErrors.Any(cr => cr.GetType().Equals(typeof(T)));
    public static bool ContainsErrors(this CompareError[] currentErrors, params CompareError[] errors) => errors.All(e => currentErrors.Any(cr => cr.GetType().Equals(e.GetType())));
    /// <summary>
    /// An empty array gives false, so having no errors does not count as auto-resolvable.
    /// </summary>
    public static bool OnlyAutoresolvable(this CompareError[] currentErrors) => currentErrors.Length != 0 && currentErrors.All(cr => cr.AutoResolvable);
}
