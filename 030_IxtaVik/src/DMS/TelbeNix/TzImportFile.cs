/*
 * An import entry holding a path, a client, a result flag and a log; a '|' in the path marks a
 * list of files.
 */
namespace TelbeNix
{
    public class TzImportFile
    {
        public string path;
        public string client;
        public bool isOK;
        public string log;
        public bool isFiles
        {
            get
            {
                return path != null && path.Contains("|");
            }
        }
        public string[] GetFiles()
        {
            // A null path yields one empty entry, and "a.pdf|b.pdf" yields two.
            return (path == null ? string.Empty : path).Split('|');
        }
    }

}
