using System.Data;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    /// <summary>FCR-Formeln über der Saldentabelle "COATreeView", wie der Server sie liefert (GetMonthlyAccountBalances).</summary>
    public class MethodsProviderFCRTests
    {
        static DataTable BalanceTable()
        {
            var dt = new DataTable("COATreeView");
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("balance", typeof(decimal));
            dt.Columns.Add("balanceCF", typeof(decimal));
            dt.Columns.Add("2024.1", typeof(decimal));
            dt.Rows.Add("1000", "Kasse", 1200M, 200M, 700M);
            dt.Rows.Add("1020", "Bank", 800M, 300M, 500M);
            dt.Rows.Add("2000", "Kreditoren", 400M, null, 100M);
            return dt;
        }

        [Theory]
        [InlineData("balance[1000] + balance[1020]", 2000)]
        [InlineData("balance[1000,1020] / balance[2000]", 5)]
        [InlineData("balance[1000] - balanceCF[1000, 2000]", 1000)]
        [InlineData("2024.1[1020] * 2", 1000)]
        [InlineData("-BALANCE[2000]", -400)]
        public void Execute_ComputesFormulaFromBalances(string formula, double expected)
        {
            IScriptManager manager = new TzScriptManagerPolish();
            manager.MethodsProvider = new MethodsProvider_FCR(BalanceTable());
            string error;
            decimal result = manager.Execute(formula, out error);
            Assert.Equal(string.Empty, error);
            Assert.Equal((decimal)expected, result);
        }

        [Theory]
        [InlineData("balance[9999]", "9999")]
        [InlineData("balance[] + 1", "Kontonummer fehlt")]
        [InlineData("name[1000]", "name[1000]")]
        public void Execute_UnknownAccountOrMethod_ReportsError(string formula, string inMessage)
        {
            IScriptManager manager = new TzScriptManagerPolish();
            manager.MethodsProvider = new MethodsProvider_FCR(BalanceTable());
            string error;
            manager.Execute(formula, out error);
            Assert.Contains(inMessage, error);
        }

        [Fact]
        public void Methods_AreTheNumberColumns_VariablesTheAccountCodes()
        {
            using (var provider = new MethodsProvider_FCR(BalanceTable()))
            {
                Assert.Equal(new[] { "balance", "balanceCF", "2024.1" }, System.Array.ConvertAll(provider.GetMethods(), m => m.Name));
                Assert.Equal(new object[] { "1000", "1020", "2000" }, provider.Variables.ToArray());
            }
        }
    }
}
