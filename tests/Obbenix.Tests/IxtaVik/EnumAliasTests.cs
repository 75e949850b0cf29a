using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class EnumAliasTests
    {
        static string SelectSql(TzTable table, TzSQLOperator op, TzSQLGroupOperator group, global::IxtaVik.SortOrder order)
        {
            var dbm = new TzDBManager(new TzDBManagerTests.NoConnectionDBInfo(), table);
            dbm.SetSelFilter(TzClientFilter.name);
            dbm.AddCriteria(TzClientFilter.code, op, new[] { "A", "B" });
            dbm.Criteria.GroupOperator(group);
            dbm.AddCriteria(TzClientFilter.name, TzSQLOperator.EQUAL, "X");
            dbm.AddOrder(TzClientFilter.name, order);
            DataTable dt;
            Record.Exception(() => dbm.dbSelect(out dt));
            return dbm.CommandText;
        }

        // Die Namen der Aufrufer (Tabelle, Operator, Verknüpfung, Sortierung) ergeben dieselbe Abfrage wie die Originale:
        // Tabellennamen und SQL-Operatoren kommen aus den Attributen des Members gleichen Werts.
        [Fact]
        public void CallerNamesBuildTheSameSelect()
        {
            string original = SelectSql(TzTable.Client, TzSQLOperator.IN, TzSQLGroupOperator.OR, global::IxtaVik.SortOrder.Descending);
            string aliases = SelectSql(TzTable.tzClients, TzSQLOperator.MultipleValuesIn, TzSQLGroupOperator.kGroupOr, global::IxtaVik.SortOrder.DESC);
            Assert.Contains(" IN ", original);
            Assert.Contains(" OR ", original);
            Assert.Equal(original, aliases);
        }

        // Die Liste der Lizenz-Schutzergebnisse zählt jeden Wert einmal, auch wenn Aliase dazukommen.
        [Fact]
        public void LicenceProtectResultsAreListedOncePerValue()
        {
            var list = TzLicenseProtectResultInfo.GetIfoList(new TzConfigArray(typeof(int)));
            Assert.Equal((int)TzLicenseProtectResult.ClientRestrictionAmount, list.Count);
            Assert.All(list, info => Assert.NotNull(info.ErrorAttribute));
        }
    }
}
