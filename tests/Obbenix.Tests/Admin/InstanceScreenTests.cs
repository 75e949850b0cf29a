using System.IO;
using System.Linq;
using System.Reflection;
using IxtaVik;
using JalraRex;
using PelriDor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Instanzenverwaltung der CLib (ObbenixInstancesControl) über den Server-Client, wie FenvaVik sie öffnet
    /// (TzServerApp.SetSettings: interner Server, dessen Client als IObbenixInstanceQueryManager).
    /// </summary>
    public class InstanceScreenTests
    {
        // Die Instanz, die FenvaVik -install schreibt, erscheint mit Adresse und Port in der Liste.
        [Fact]
        public void InstanceScreenListsTheInstanceTheServerServes()
        {
            string path = TzTypesSettings.FenvaVikSettingsXML;
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                if (saved != null)
                    File.Delete(path);
                var install = TzSettings.LoadSettings<TzServerSettings>(false, null, false);
                install.CreateInstance(new DradeRen());
                ObbenixInstance written = Assert.Single(install.Instances);

                var server = new TzServer(true);
                using (INetClient client = server.CreateNetClient())
                using (var control = new ObbenixInstancesControl())
                {
                    control.manager = (IObbenixInstanceQueryManager)client;
                    control.RefreshInstances();

                    var grid = (TzGrid)typeof(ObbenixInstancesControl)
                        .GetField("gridInstances", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                    TzRow row = Assert.Single(grid.Rows.Cast<TzRow>());
                    var listed = (ObbenixInstance)row.Tag;
                    Assert.True(listed.NameIs(written.Name));
                    Assert.Equal(written.ServerPort, (ushort)row["instancePort"].Value);
                    Assert.Equal(written.ServerIP.ToLower(), row["instanceAddress"].Value);
                    Assert.False(listed.IsRunning);
                }
            }
            finally
            {
                File.Delete(path);
                File.Delete(path + ".bak");
                if (saved != null)
                    File.WriteAllText(path, saved);
            }
        }
    }
}
