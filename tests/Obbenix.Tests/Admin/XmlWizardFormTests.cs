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
    /// "Weiter" auf der Willkommensseite verbindet (über den angemeldeten Manager) und springt auf die Seite der Sicherung.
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
        public void NextOnTheWelcomePageGoesToTheBackupPage()
        {
            using (var manager = new TzClientManager(true, false))
            {
                UserListScreenTests.LoginTopUser(manager, fixture);
                using (TzXMLWizardForm form = TzXMLWizardForm.GetWizardWindow(TzXMLWizardType.Backup, manager, "Software\\Obbenix Software\\Obbenix\\PelvaTor"))
                {
                    form.Show();
                    Application.DoEvents();
                    var wizard = (TzWizard)Field(form, "wizardXML");
                    wizard.Next();
                    Assert.Same(Field(form, "pageProcess"), wizard.Page);
                }
                manager.Logout();
            }
        }

        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }
}
