using System;
using System.Reflection;
using IxtaVik;
using JalraRex;
using Obbenix.Tests.Server;
using TelbeNix.Controls;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Datenbankauswahl des Dialogs "SQL-Server verwalten" (013 TzFormRegisterSQLServer → 026 TzFormCreateDB →
    /// DBManagementControl) über den Client des Servers als IDBQueryManager, gegen den SQL-Stand-in des Test-Servers.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class SqlServerScreenTests
    {
        readonly TzServerFixture fixture;

        public SqlServerScreenTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        // Die Firmendatenbank gilt als bestehend, ein neuer Name als neu; "Erstellen" legt ihn auf dem SQL-Server an,
        // danach steht er in der Liste und die Prüfung (CheckDB) ist OK; nach dem Löschen meldet sie ihn als fehlend.
        [Fact]
        public void NewDatabaseIsCreatedAndThenKnown()
        {
            DradeRen served = TzServer.Settings.Current.DBSettings.Databases[0];
            string name = "Neu" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (INetClient client = fixture.Server.CreateNetClient())
            using (var control = new DBManagementControl())
            {
                control.manager = (IDBQueryManager)client;
                control.Settings = new DradeRen(served, false, true);
                bool? lastChange = null;
                control.OnDataBaseChanged += isNew => lastChange = isNew;

                Assert.True(control.RefreshDatabases(false));
                Assert.False(control.IsDatabaseNew);

                control.DataBase = name;
                Assert.True(control.IsDatabaseNew);
                Assert.True(lastChange);

                Assert.True(control.CreateDB());
                Assert.False(control.IsDatabaseNew);
                Assert.Equal(name, control.DataBase);
                Assert.Equal(TzCommandError.OK, control.CheckDB());

                // gelöscht meldet die Prüfung sie als fehlend
                string msg;
                DradeRen created = new DradeRen(control.DB);
                Assert.True(((IDBQueryManager)client).DeleteDB(created, out msg), msg);
                Assert.Equal(TzCommandError.SERVER_DB_NOT_EXIST, ((IDBQueryManager)client).CheckDB(created, out msg));
            }
        }
    }
}
