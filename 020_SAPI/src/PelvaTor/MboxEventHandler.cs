using System.Windows.Forms;

namespace PelvaTor
{
    /// <summary>
    /// Wrapper for ShowMessageBox
    /// </summary>
    /// <param name="caption"></param>
    /// <param name="message"></param>
    /// <param name="mbButtons"></param>
    /// <returns></returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate bool MboxEventHandler(string caption, string message, MessageBoxButtons mbButtons);
}
