using System;
using System.Collections.Generic;
using RenvaVex;
using Xunit;

namespace Obbenix.Tests.IxtaVik.Tree
{
    // Aufgabenliste der Automatisierung: gespeichert und geladen über AutomationHelper (wie AutomationControl, 026)
    public class AutomationTaskTests
    {
        static AutomationTask Reload(AutomationTask task)
        {
            string xml = AutomationHelper.SaveTasks(new List<AutomationTask> { task });
            return AutomationHelper.LoadTasks(xml)[0];
        }

        [Fact]
        public void SavedTaskComesBackWithItsActionAndSchedule()
        {
            var print = new PrintReportSettings { ReportCollectionID = 7, ReportName = "Bilanz", StorageID = Guid.NewGuid(), StorageName = "Archiv" };
            var task = new AutomationTask(print) { Name = "Monatsbilanz", Frequency = TaskFrequency.Monthly, ValueDate = new DateTime(2026, 1, 31, 6, 0, 0) };
            task.Clients.Add("Muster AG");

            var loaded = Reload(task);

            var settings = Assert.IsType<PrintReportSettings>(loaded.Settings);
            Assert.Equal(7, settings.ReportCollectionID);
            Assert.Equal("Bilanz", settings.ReportName);
            Assert.Equal(print.StorageID, settings.StorageID);
            Assert.Equal(task.ID, loaded.ID);
            Assert.Equal(new[] { "Muster AG" }, loaded.Clients);
            Assert.Equal(TaskFrequency.Monthly, loaded.Frequency);
            Assert.Equal(task.ValueDate, loaded.ValueDate);
            Assert.Equal(task.ValueDate, loaded.ExecutionDate);
            Assert.Equal("Archiv", settings.StorageName);
        }

        // Stichtag und letzte Ausführung -> nächste Ausführung ("max" = keine mehr)
        [Theory]
        [InlineData(TaskFrequency.Daily, "2026-03-02 06:00", "0001-01-01 00:00", "2026-03-02 06:00")]
        [InlineData(TaskFrequency.Daily, "2026-03-02 06:00", "2026-03-05 06:00", "2026-03-06 06:00")]
        [InlineData(TaskFrequency.Daily, "2026-03-02 06:00", "2026-03-09 14:30", "2026-03-10 06:00")]
        [InlineData(TaskFrequency.Weekly, "2026-03-02 06:00", "2026-03-02 06:00", "2026-03-09 06:00")]
        [InlineData(TaskFrequency.Weekly, "2026-03-02 06:00", "2026-03-20 08:00", "2026-03-23 06:00")]
        [InlineData(TaskFrequency.Monthly, "2026-01-15 06:00", "2026-02-10 06:00", "2026-02-15 06:00")]
        [InlineData(TaskFrequency.Monthly, "2026-01-31 06:00", "2026-02-28 06:00", "2026-03-31 06:00")]
        [InlineData(TaskFrequency.Monthly, "2025-11-30 06:00", "2026-01-30 07:00", "2026-02-28 06:00")]
        [InlineData(TaskFrequency.Once, "2026-03-02 06:00", "0001-01-01 00:00", "2026-03-02 06:00")]
        [InlineData(TaskFrequency.Once, "2026-03-02 06:00", "2026-03-02 06:01", "max")]
        [InlineData(TaskFrequency.Manual, "2026-03-02 06:00", "0001-01-01 00:00", "max")]
        public void NextExecutionFollowsTheFrequency(TaskFrequency frequency, string valueDate, string lastExecution, string expected)
        {
            var task = new AutomationTask(new SyncBankSettings())
            {
                Frequency = frequency,
                ValueDate = DateTime.Parse(valueDate),
                LastExecution = DateTime.Parse(lastExecution)
            };

            DateTime next = Reload(task).ExecutionDate;

            Assert.Equal(expected == "max" ? DateTime.MaxValue : DateTime.Parse(expected), next);
        }
    }
}
