/*
 * Declares choosing a file data reader from a file name.
 */
namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public interface IDataReaderSelector
    {
        IFileDataReader GetFileDataReader(string fileName);
    }
}
