/*
 * Base for parsed spreadsheet cells. The constructor runs the subclass's TryParse once and stores
 * the value, its validity and the column type, none of which can change afterwards.
 */
using System;
using System.Collections.Concurrent;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public abstract class Cell<T> : ICell
    {
        public T Value { get; }

        public bool IsValid { get; }

        public ColumnType Type { get; }

        protected abstract bool TryParse(object inputValue, out T value);

        public Cell(object inputValue, ColumnType type)
        {
            IsValid = TryParse(inputValue, out var value);
            // When parsing fails, Value keeps default(T), for example null for string cells.
            if (IsValid)
                Value = value;
            Type = type;
        }
    }

    public abstract class CodeCell : Cell<string>
    {
        public CodeCell(object inputValue, ColumnType type) : base(inputValue, type)
        {
        }

        protected override bool TryParse(object inputValue, out string value)
        {
            // Null, empty or whitespace-only input is invalid, so Value stays null. Valid input
            // keeps its text as it is, spaces included.
            value = inputValue?.ToString() ?? string.Empty;
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
