using System.IO;
using AlmeDex;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Verwaltung der Instanzen durch den Server-Agenten (013 TzServerAgent als IObbenixInstanceQueryManager, wie
    /// ObbenixInstancesControl ihn ruft) über die Befehle CMD_SYSTEM_*_OBBENIX_INSTANCE gegen einen im Test gestarteten TzServer.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AgentInstanceTests
    {
        readonly TzServerFixture fixture;

        public AgentInstanceTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        // Eine zweite Instanz in den Servereinstellungen: der Agent ändert ihren Anzeigenamen und den Autostart, der Server
        // speichert beides; ein schon vergebener Name wird beim Prüfen abgewiesen, eine gestoppte Instanz lässt sich nicht
        // anhalten und eine unbekannte nicht starten, jeweils mit der Meldung des Servers.
        [Fact]
        public void AgentEditsAnotherInstanceAndIsRefusedWhatCannotBeDone()
        {
            string path = TzTypesSettings.FenvaVikSettingsXML;
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                var settings = TzSettings.LoadSettings<TzServerSettings>(true, null, false);
                settings.NewInstance(new ObbenixInstance("ZWEITE", true, new DradeRen()));

                using (TzServerAgent agent = AgentServerTests.Connect(fixture))
                {
                    IObbenixInstanceQueryManager manager = agent;
                    string message;
                    string alias = "  Zweite Instanz ";
                    Assert.True(manager.EditInstance("ZWEITE", ref alias, true, false, null, out message), message);
                    Assert.Equal("Zweite Instanz", alias);
                    ObbenixInstance edited = TzSettings.LoadSettings<TzServerSettings>(true, null, false)["ZWEITE"];
                    Assert.Equal("Zweite Instanz", edited.AliasName);
                    Assert.True(edited.AutoStart);
                    Assert.Contains(manager.GetInstances(), i => i.NameIs("ZWEITE") && i.AliasName == "Zweite Instanz" && !i.IsRunning);

                    Assert.Null(manager.CheckInstanceName("zweite", out message));
                    Assert.False(string.IsNullOrEmpty(message));

                    Assert.False(manager.StopInstance("ZWEITE", out message));
                    Assert.Equal(TzLocalization.GetEnumText(TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_RUNNING), message);

                    Assert.False(manager.StartInstance("FEHLT", out message));
                    Assert.Equal(TzLocalization.GetEnumText(TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_EXIST), message);
                }
                Assert.True(fixture.Server.IsRunning);
            }
            finally
            {
                File.Delete(path);
                if (saved != null)
                    File.WriteAllText(path, saved);
            }
        }

        // Die Instanz, die der laufende Server bedient, steht in der Liste des Agenten als laufend (sonst fragt "Switch To",
        // ob die gestoppte Instanz gestartet werden soll).
        [Fact]
        public void AgentListsTheServedInstanceAsRunning()
        {
            string path = TzTypesSettings.FenvaVikSettingsXML;
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                TzSettings.LoadSettings<TzServerSettings>(true, null, false);
                using (TzServerAgent agent = AgentServerTests.Connect(fixture))
                    Assert.Contains(agent.GetInstances(), i => i.NameIs(TzTypesSettings.ServerInstance) && i.IsRunning);
            }
            finally
            {
                File.Delete(path);
                if (saved != null)
                    File.WriteAllText(path, saved);
            }
        }
    }
}
