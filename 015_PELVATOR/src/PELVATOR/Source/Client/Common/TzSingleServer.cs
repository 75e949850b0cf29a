/*
 * Starts a TzServer in this process, runs the Windows Forms message loop on it until it ends, then
 * disposes it.
 */
namespace PelvaTor
{
    using System.Runtime.InteropServices;

    using JalraRex;

    [ComVisible(false)]
    public static class TzSingleServer
    {
        #region Methods

        public static void Run()
        {
            using (TzServer server = new TzServer())
            {
                server.SafeStart();

                System.Windows.Forms.Application.Run(server);
            }
        }

        #endregion
    }
}
