/*
 * Declares reading a stream into a System.Data DataSet.
 */
using System.Data;
using System.IO;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public interface IFileDataReader
    {
        DataSet ReadData(Stream stream);
    }
}
