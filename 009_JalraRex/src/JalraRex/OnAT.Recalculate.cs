using System.Data;
using IxtaVik;

namespace JalraRex
{
    // Handler for AT Sharedlib functions: Salden neu berechnen (aus OnAT.GetValuation.cs hierher verschoben)
    internal partial class OnAT : JalraRex.SQLTransaction
    {
        /// <summary>
        /// functionID: 0010000000363<br />
        /// Recalculates the COA Balance of all invoices<br />
        /// Params IN: --- | Params OUT:
        /// </summary>
        internal static TzCommandError RecalculateCOABalances(TzNetClient TZ_CI)
        {
            TzCommandError retVal = TzCommandError.OK;

            if (TzTypesSettings.isDebugMode)
            {
                var compare = new TzBalanceRecalculator(TZ_CI);
                retVal = compare.Compare(TZ_CI.ClientID);
                if (retVal != TzCommandError.OK) return retVal;
            }

            var calc = new TzBalanceRecalculator(TZ_CI);
            bool hasChanged;
            retVal = calc.UpdateClientBalance(TZ_CI.ClientID, out hasChanged);
            if (retVal != TzCommandError.OK) return retVal;

            DataTable resultTable = new DataTable("Result");
            resultTable.Columns.Add("changed", typeof(bool));
            resultTable.Rows.Add(resultTable.NewRow());
            resultTable.Rows[0]["changed"] = hasChanged;
            TZ_CI.AddOutTable(resultTable, null, true);

            return TzCommandError.OK;
        }
    }
}
