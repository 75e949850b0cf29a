using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using RenvaVex;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Anmeldung der Aufgaben-Liste (026 AutomationControl) beim Server: AUTOMATION_GET_TASKS mit ihrer id meldet sie an, sie
    /// bekommt danach jede Änderung der Aufgaben als Systemabfrage; CMD_AUTOMATION_END (AUTOMATION_UNREGISTER) meldet sie ab.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class AutomationListTests
    {
        readonly TzServerFixture fixture;

        public AutomationListTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        static DataSet Table(string name, string column, Type type, object value)
        {
            var ds = new DataSet("DS");
            DataTable t = ds.Tables.Add(name);
            t.Columns.Add(column, type);
            t.Rows.Add(value);
            return ds;
        }

        [Fact]
        public void ARegisteredListGetsChangedTasksUntilItEnds()
        {
            Guid listId = Guid.NewGuid();
            var task = new AutomationTask(new DBBackupSettings()) { Name = "Liste " + listId.ToString("N").Substring(0, 6), UserName = "sys" };
            using (Connection list = fixture.Connect())
            using (Connection other = fixture.Connect())
            {
                using (TzQuery login = list.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);
                using (TzQuery login = other.Login(TzTypesSettings.SysLogin, TzTypesSettings.SysPassword, true))
                    Assert.Equal(TzCommandError.OK, login.Result);
                using (TzQuery answer = list.Ask(TzCommand.AUTOMATION_GET_TASKS, Table("Settings", "id", typeof(Guid), listId)))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                try
                {
                    using (TzQuery answer = other.Ask(TzCommand.AUTOMATION_SAVE_TASK, Table("Tasks", "task", typeof(string), task.Serialize())))
                        Assert.Equal(TzCommandError.OK, answer.Result);

                    // die Liste bekommt die Aufgaben mit ihrer id (wie sie OnRefreshTasks liest)
                    TzQuery pushed = null;
                    for (int i = 0; i < 10 && pushed == null; i++)
                    {
                        TzQuery q = list.Read();
                        if (q.QueryType == TzQueryType.System && q.Cmd == TzCommand.AUTOMATION_GET_TASKS)
                            pushed = q;
                        else
                            q.Dispose();
                    }
                    Assert.NotNull(pushed);
                    using (pushed)
                    {
                        Assert.Equal(listId, (Guid)pushed.DS.Tables["Tasks"].Rows[0]["id"]);
                        List<AutomationTask> tasks = AutomationHelper.LoadTasks(pushed.DS.Tables["Tasks"].Rows[0]["tasks"].ToString());
                        Assert.Contains(tasks, t => t.Name == task.Name);
                    }

                    using (TzQuery answer = list.Ask(TzCommand.AUTOMATION_UNREGISTER))
                        Assert.Equal(TzCommandError.OK, answer.Result);
                }
                finally
                {
                    using (other.Ask(TzCommand.AUTOMATION_DELETE_TASKS, Table("Tasks", "tasks", typeof(string), AutomationHelper.SaveTasks(new List<AutomationTask> { task })))) { }
                }
            }
        }
    }
}
