/*
 * Wraps one input value parsed by a subclass: the constructor runs TryParse and keeps the value
 * only on success, so an invalid cell has IsValid false and Value left at default(T).
 */
namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public abstract class Cell<T> : ICell
    {
        public Cell(object inputValue, Common.DTO.Accounting.Syncronization.ColumnType type)
        {
            // TryParse runs inside the base constructor, before any subclass constructor body, so
            // an override can rely only on its arguments.
            IsValid = TryParse(inputValue, out T value);

            if (IsValid)
                Value = value;

            Type = type;
        }

        public T Value { get; }
        public bool IsValid { get; }
        public Common.DTO.Accounting.Syncronization.ColumnType Type { get; }

        protected abstract bool TryParse(object inputValue, out T value);
    }
}
