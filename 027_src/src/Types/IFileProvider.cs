/*
 * Contract for a connectable file store that lists folders, joins paths, copies files, reports
 * copy status and can cancel; Connect returns a bool and a message.
 */
namespace IxtaVik
{
    public interface IFileProvider
    {
        int CopyStatus { get; }

        string[] GetFolders();

        void CopyFile(string pathFrom, string pathTo);

        string CombinePath(string path1, string path2);

        void Cancel();

        bool Connect(out string message);

        void Disconnect();
    }
}
