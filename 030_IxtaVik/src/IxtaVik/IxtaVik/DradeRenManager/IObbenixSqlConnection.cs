using System.Data.SqlClient;

namespace IxtaVik
{
  /// <summary>
  /// Offene Verbindung (mit Transaktion) zu einer Mandantendatenbank, die TzDBManager mitbenutzt.
  /// </summary>
  public interface IObbenixSqlConnection
  {
    SqlConnection SqlConnection { get; }
    SqlTransaction SqlTransaction { get; }
    string DBID { get; }
  }
}
