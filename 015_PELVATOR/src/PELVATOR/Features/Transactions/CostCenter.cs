/*
 * Wraps a cost center row. It also holds the methods, which describe how the center is split
 * across other centers. Methods is never null: a null or empty input becomes an empty array.
 */
using System;
using System.Data;
using IxtaVik;


namespace PelvaTor.Features.Transactions
{
    public class CostCenter
    {
        /// <summary>
        /// The default cost center has an empty NA row and no methods.
        /// </summary>
        public static CostCenter CreateDefaultCostCenter() => new CostCenter(new TzDataRow(TzTable.NA), null);
        public CostCenter(TzDataRow dataRow, CostCenterMethod[] methods)
        {
            DataRow = dataRow ?? throw new ArgumentNullException(nameof(dataRow));
            Methods = methods == null || methods.Length == 0 ? new CostCenterMethod[0] : methods;
        }
        public TzDataRow DataRow { get; }
        public string Code => DataRow[TzCostCenterFilter.Code].StringTrimValue;
        public string Name => DataRow[TzCostCenterFilter.Name].StringTrimValue;
        public CostCenterMethod[] Methods { get; }
        public int Id => DataRow.ID;
    }
}
