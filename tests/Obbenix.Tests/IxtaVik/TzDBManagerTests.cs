using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzDBManagerTests
    {
        // Mandantendatenbank ohne offene Verbindung: der Befehl wird gebaut, aber nicht ausgeführt.
        internal class NoConnectionDBInfo : IDBInfo
        {
            public int LocLanguageID => 1;
            public string Login => "sys";
            public string DatabaseID => "test";
            public SqlConnection SQLConnection => null;
            public SqlTransaction SQLTransaction => null;
            public DateTime LastTimeStamp { get; set; }
            public List<TzDataRow> UserClients { get; } = new List<TzDataRow>();
            public List<TzDataRow> Users { get; } = new List<TzDataRow>();
            public IErrorManager ErrorManager { get; } = new TzErrorManager();
            public IObbenixSqlConnection ObbenixSQLConnection => null;
            public TzCommandError CheckSqlCommandState(SqlCommand cmd, SqlException ex) => TzCommandError.OK;
            public bool IsTestMode => true;
        }

        static string SelectSql(Action<TzDBManager> setup)
        {
            var dbm = new TzDBManager(new NoConnectionDBInfo(), TzTable.Client);
            setup(dbm);
            DataTable dt;
            Record.Exception(() => dbm.dbSelect(out dt));
            return dbm.CommandText;
        }

        [Fact]
        public void SelectWithCriteriaOrderAndJoin()
        {
            string sql = SelectSql(dbm =>
            {
                dbm.SetSelFilter(TzClientFilter.name);
                dbm.SetFrnFilter(TzClientFrnFilter.userName);
                dbm.AddCriteria(TzClientFilter.code, TzSQLOperator.EQUAL, "ABC");
                dbm.AddOrder(TzClientFilter.name, global::IxtaVik.SortOrder.Descending);
            });
            Assert.Equal("SELECT [Client].name, [ClientUserAccount].name AS userName FROM [Client]  LEFT JOIN [UserAccount] [ClientUserAccount] " +
                "ON [Client].userFID = [ClientUserAccount].userID  WHERE  [Client].code = @P0   ORDER BY [Client].name DESC", sql);
        }

        [Fact]
        public void ResetForgetsCountGroupAndOrderOfTheSelectBefore()
        {
            string sql = SelectSql(dbm =>
            {
                dbm.SetCountFilter(TzClientFilter.clientID);
                dbm.SetGrpFilter(TzClientFilter.code);
                dbm.AddOrder(TzClientFilter.name, global::IxtaVik.SortOrder.Descending);
                dbm.Reset();
                dbm.SetSelFilter(TzClientFilter.name);
            });
            Assert.Equal("SELECT [Client].name FROM [Client]     ", sql);
        }

        [Fact]
        public void ResetKeepsTheDefaultParameterOfAField()
        {
            var dbm = new TzDBManager(new NoConnectionDBInfo(), TzTable.Invoice);
            dbm.Reset();
            dbm.SetParam(TzFieldParam.discountDate, new DateTime(2024, 12, 31));
            dbm.SetFrnFilter(TzInvoiceFrnFilter.customNotConfirmedBalance);
            DataTable dt;
            Record.Exception(() => dbm.dbSelect(out dt));
            Assert.Contains("AS customNotConfirmedBalance FROM [Invoice]", dbm.CommandText);
        }
    }
}
