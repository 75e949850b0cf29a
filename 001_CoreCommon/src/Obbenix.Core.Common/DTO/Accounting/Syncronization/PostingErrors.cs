using System.Linq;
using Newtonsoft.Json;

namespace Obbenix.Core.Common.DTO.Accounting.Syncronization
{
    public enum PostingErrorState
    {
        None = 0,
        WARNING = 1,
        ERROR = 2,
    }

    // Befund der Synchronisation zu einer Buchung; der Client zeigt "ID_PostingError_" + Klassenname
    public interface IPostingError
    {
        PostingErrorState State { get; }
    }

    public interface IPostingErrorWithDetails : IPostingError
    {
        string ErrorDetails { get; }
    }

    public abstract class PostingError : IPostingError
    {
        public virtual PostingErrorState State => PostingErrorState.ERROR;
    }

    // Quelle (Datei) und Ziel (Buchhaltung) weichen ab
    public abstract class CompareError<T> : PostingError, IPostingErrorWithDetails
    {
        protected CompareError(T sourceValue, T targetValue)
        {
            SourceValue = sourceValue;
            TargetValue = targetValue;
        }

        public T SourceValue { get; }
        public T TargetValue { get; }

        public string ErrorDetails => $"{SourceValue} / {TargetValue}";
    }

    public class DifferentAccount : CompareError<string>
    {
        public DifferentAccount(string sourceValue, string targetValue) : base(sourceValue, targetValue) { }
    }

    public class DifferentVat : CompareError<string>
    {
        public DifferentVat(string sourceValue, string targetValue) : base(sourceValue, targetValue) { }
    }

    public class DifferentBalance : CompareError<decimal>
    {
        public DifferentBalance(decimal sourceValue, decimal targetValue) : base(sourceValue, targetValue) { }
    }

    // Saldo aus dem Vortrag weicht ab
    public class DifferentBalanceCF : CompareError<decimal>
    {
        public DifferentBalanceCF(decimal sourceValue, decimal targetValue) : base(sourceValue, targetValue) { }
    }

    // Buchung der Datei hat in der Buchhaltung keine Entsprechung (wird neu erstellt)
    public class NotRecognized : PostingError
    {
        public override PostingErrorState State => PostingErrorState.WARNING;
    }

    public class InvalidAccount : PostingError, IPostingErrorWithDetails
    {
        public InvalidAccount([JsonProperty(nameof(ErrorDetails))] string accountCode) { ErrorDetails = accountCode; }
        public string ErrorDetails { get; }
    }

    public class InvalidVat : PostingError, IPostingErrorWithDetails
    {
        public InvalidVat([JsonProperty(nameof(ErrorDetails))] string vatCode) { ErrorDetails = vatCode; }
        public string ErrorDetails { get; }
    }

    public class EmptyAccount : PostingError { }

    public class DefaultAccountAssigned : PostingError
    {
        public override PostingErrorState State => PostingErrorState.WARNING;
    }

    public static class PostingErrorExtensions
    {
        // schwerster Befund einer Buchung
        public static PostingErrorState GetPostingState(this IPostingError[] errors) =>
            errors == null || errors.Length == 0 ? PostingErrorState.None : errors.Max(e => e.State);
    }
}
