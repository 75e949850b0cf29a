/*
 * Declares a parsed cell that exposes its column type and whether it is valid.
 */
using System;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public interface ICell
    {
        bool IsValid { get; }

        ColumnType Type { get; }
    }
}
