/*
 * Declares picking a file data reader based on a file name.
 */
namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public interface IDataReaderSelector
    {
        IFileDataReader GetFileDataReader(string fileName);
    }
}
