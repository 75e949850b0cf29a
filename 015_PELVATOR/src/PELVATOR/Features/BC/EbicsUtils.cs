using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;
using SelviRel;

namespace PelvaTor.Features.BC
{
    /// <summary>
    /// Hilfen für die EBICS-Verbindung einer Bankverbindung (Schlüssel senden, Bankschlüssel holen).
    /// </summary>
    public static class EbicsUtils
    {
        /// <summary>
        /// Verbindung zum EBICS-Server der Bankverbindung: ein mit deren Einstellungen verbundener EBICSServerManager
        /// (INI, HIA, HPB, HCS und andere Aufträge).
        /// </summary>
        public static EBICSServerManager CreateServer(BankConnectionSettings settings)
        {
            var server = new EBICSServerManager();
            server.Connect(settings.PrivateSettings, settings.PublicSettings ?? new PublicSettings());
            return server;
        }

        /// <summary>
        /// Prüft die Verbindung (HEV): fragt die von der Bank unterstützten EBICS-Versionen ab und zeigt sie an.
        /// true, wenn die Bank die eingestellte Version unterstützt.
        /// </summary>
        public static async Task<bool> CheckHEVAsync(IWin32Window owner, BankConnectionSettings settings)
        {
            var ebicsSettings = settings.PrivateSettings as EBICSServerSettings;
            string caption = TzLocalization.CreateText(316338, "Check connection");
            try
            {
                using (var server = CreateServer(settings))
                {
                    var hev = await server.GetHEVAsync();
                    if (hev.SystemReturnCode != null && hev.SystemReturnCode.ReturnCode != "000000")
                    {
                        MessageBox.Show(owner, hev.SystemReturnCode.ReturnCode + " " + hev.SystemReturnCode.ReportText, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    var versions = (hev.VersionNumber ?? new LanviRa.EBICS.HEVVersionNumber[0]).ToList();
                    bool supported = versions.Any(v => v.ProtocolVersion == ebicsSettings.Version.ToString());
                    string list = string.Join(Environment.NewLine, versions.Select(v => v.ProtocolVersion + " (" + v.Value + ")"));
                    MessageBox.Show(owner,
                                    TzLocalization.CreateText(0, "Versions supported by the bank:") + Environment.NewLine + list,
                                    caption, MessageBoxButtons.OK, supported ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
                    return supported;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
