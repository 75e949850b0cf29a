using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace IxtaVik
{
    public interface IDBInfo
    {
        int          LocLanguageID { get; }
        string       Login { get; }
        string       DatabaseID { get; }
        SqlConnection SQLConnection { get; }
        SqlTransaction SQLTransaction { get; }
        DateTime     LastTimeStamp { get; set; }
        List<TzDataRow> UserClients { get; }
        List<TzDataRow> Users { get; }
        IErrorManager ErrorManager { get; }
        IObbenixSqlConnection ObbenixSQLConnection { get; }
        TzCommandError CheckSqlCommandState(SqlCommand cmd, SqlException ex);

        bool IsTestMode { get; }
    }
}
