using System.Collections.Generic;
using System.Data;
using FastMember;

namespace PelvaTor.Classes {
  public static class BindingHelper {

    /// <summary>
    /// Get a DataTable that can be set as DataSource.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <returns></returns>
    public static DataTable ToDataTable<T>(IEnumerable<T> data) {
      DataTable table = new DataTable("DT");
      // ObjectReader exposes the public members of T as columns, and Load copies every item as a
      // row.
      using (var reader = ObjectReader.Create(data)) {
        table.Load(reader);
      }
      return table;
    }
  }
}
