/*
 * Declares reading a stream's contents into a DataSet.
 */
using System.Data;
using System.IO;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public interface IFileDataReader
    {
        DataSet ReadData(Stream stream);
    }
}
