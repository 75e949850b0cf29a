/*
 * Declares a parsed cell that exposes its column type and a validity flag.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public interface ICell
    {
        bool IsValid { get; }
        ColumnType Type { get; }
    }
}
