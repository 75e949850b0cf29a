using System;

namespace PelvaTor
{
    public class TzBeamFile
    {
        public string path;
        public string client;

        /// <summary>
        /// True when path joins several paths with a pipe; a null path throws here.
        /// </summary>
        public bool isFiles { get { return path.Contains("|"); } }

        public string[] GetFiles() {
             return path.Split('|');
        }
    }

    /// <summary>
    /// Values combine bitwise, so XML | CSV gives 0x05.
    /// </summary>
    [Flags]
    public enum TzBeamFileExt : int
    {
        NONE = 0x00,
        XML = 0x01,
        TAF = 0x02,
        CSV = 0x04
    }
}
