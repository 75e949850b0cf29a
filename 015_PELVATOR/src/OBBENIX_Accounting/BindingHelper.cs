/*
 * Copies a sequence of objects into a DataTable named "DT" by loading it from a FastMember
 * ObjectReader, which is disposed afterwards.
 */
using FastMember;
using System.Collections.Generic;
using System.Data;

namespace AccountingSynchronization
{
    public static class BindingHelper
    {
        public static DataTable ToDataTable<T>(IEnumerable<T> data)
        {
            var table = new DataTable("DT");
            using (var reader = ObjectReader.Create(data))
            {
                table.Load(reader);
            }
            return table;
        }
    }
}
