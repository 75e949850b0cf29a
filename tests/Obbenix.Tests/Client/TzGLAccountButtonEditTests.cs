using System;
using System.Data;
using System.Linq;
using IxtaVik;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Auswahlfeld der Zahlungswege mit Konto und Saldo (015 TzGLAccountButtonEdit): die Liste zeigt je Zahlungsweg Konto,
	/// Währung und Salden; ein Konto ohne Saldoanzeige zeigt keinen, ein Konto in Leitwährung keinen Fremdwährungssaldo.
	/// </summary>
	public class TzGLAccountButtonEditTests
	{
		[Fact]
		public void BalancesShowOnlyWhereTheAccountAllowsThem()
		{
			DataTable dt = new DataTable("PayMethod");
			foreach (string column in new[] { "name", "accountCode", "accountName", "currencyCode", "accTypeName" })
				dt.Columns.Add(column, typeof(string));
			dt.Columns.Add("balance", typeof(decimal));
			dt.Columns.Add("balanceFC", typeof(decimal));
			dt.Columns.Add("noAccBalance", typeof(bool));
			dt.Columns.Add("isKCAccount", typeof(bool));
			dt.Rows.Add("Post", "1010", "Postkonto", "CHF", "Aktiven", 120m, 120m, false, true);
			dt.Rows.Add("Bank EUR", "1025", "Bank EUR", "EUR", "Aktiven", 230m, 200m, false, false);
			dt.Rows.Add("Kasse", "1000", "Kasse", "EUR", "Aktiven", 50m, 40m, true, false);

			using (TzGLAccountButtonEdit be = new TzGLAccountButtonEdit())
			{
				be.ImportFromTable(dt);
				TzRow[] rows = be.Items.Cast<TzRow>().ToArray();
				Assert.Equal(new[] { "1010", "1025", "1000" }, rows.Select(r => (string)r["accountCode"].Value));
				Assert.Equal(new[] { true, true, false }, rows.Select(r => r["balance"].Visible));
				Assert.Equal(new[] { false, true, false }, rows.Select(r => r["balanceFC"].Visible));
				Assert.Equal(200m, (decimal)rows[1]["balanceFC"].Value);
			}
		}
	}
}
