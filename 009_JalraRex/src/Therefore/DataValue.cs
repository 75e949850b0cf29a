/*
 * One numbered table row: its cell items and whether the row can be edited.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace Therefore
{
    public class DataValue
    {
        public int RowNo { get; set; }
        public List<DataRowItem> DataRowItems { get; set; }
        public bool AccessIsEditableRow { get; set; }
    }
}
