using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Der XML-Assistent als Fenster, wie PelvaTor ihn öffnet (Tools ▸ XML Backup: 026 TzXMLWizardForm.GetWizardWindow):
    /// beim Zeigen verbindet er (über den angemeldeten Manager), springt auf die Seite der Sicherung und listet die Mandanten
    /// (CMD_XML_BACKUP_WIZARD, wie AlmeDex' Schritt Data); "Weiter" dort sicherte die Mandanten.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class XmlWizardFormTests
    {
        readonly TzServerFixture fixture;

        public XmlWizardFormTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ShowingTheWizardGoesToTheBackupPageWithTheClients()
        {
            using (var manager = new TzClientManager(true, false))
            {
                UserListScreenTests.LoginTopUser(manager, fixture);
                using (TzXMLWizardForm form = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Backup, manager, "Software\\Obbenix Software\\Obbenix\\PelvaTor"))
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Same(Field(form, "pageProcess"), ((TzWizard)Field(form, "wizardXML")).Page);
                    Assert.Contains(TzServerFixture.ClientName, ((TzXMLWizardControl)Field(form, "m_wizardControl")).Items.Items.Cast<object>().Select(i => i.ToString()));
                }
                manager.Logout();
            }
        }

        /// <summary>
        /// Mit -noDateSubFolder auf der Befehlszeile (GetWizardWindow() reicht useDateFolder = false) sichert der Assistent
        /// ohne Datumsordner, auch wenn die gespeicherten Einstellungen einen wollen.
        /// </summary>
        [Fact]
        public void NoDateSubFolderOnTheCommandLineTurnsTheDateFolderOff()
        {
            using (TzXMLWizardForm form = new TzXMLWizardForm("Software\\Obbenix Software\\Obbenix\\Obbenix XML Wizard", TzXMLWizardType.Backup,
                null, null, null, null, false, null, null, null, useDateFolder: false, sytemLogin: false, auto: false, silent: false,
                useZip: false, force: false, deleteFiles: false, tag: null))
            {
                Assert.False(form.Settings.UseDateFolder);
            }
        }

        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }
}
