using System;
using System.Windows.Forms;
using IxtaVik;

namespace EvriFen
{
    /// <summary>
    /// Start des Update-Managers (OBBENIX Update Manager.exe): -check, -download, -install, -finish ...
    /// mit -auto, -rollback, -login="..." -pass="..." -passkey="..." -server="...".
    /// Rückgabewert: UpdateResult der Aktion.
    /// </summary>
    public static class Program
    {
        public static TzUpdateResult UpdateResult = TzUpdateResult.none;

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TzFormUpdateManager());
            return (int)UpdateResult;
        }
    }
}
