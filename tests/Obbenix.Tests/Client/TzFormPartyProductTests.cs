using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelriDor;
using PelvaTor;
using Xunit;
using static Obbenix.Tests.Client.TzFormClientSelectionTests;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Produkte eines Kreditors (015 TzFormPartyProduct, "Edit Products" im Parteifenster): ein geänderter Produktcode
	/// wird gespeichert (CMD_PARTY_PARTYPRODUCT_SAVE).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormPartyProductTests
	{
		readonly TzServerFixture fixture;

		public TzFormPartyProductTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static void Press(Control grid, Keys key)
		{
			typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new Message(), key });
		}

		[Fact]
		public void AChangedProductCodeIsSaved()
		{
			using var ui = new ThreadUiContext();
			int partyID, productID;
			using (var db = fixture.OpenDatabase())
			{
				object clientID = SqlStandInFixture.Exec(db, $"SELECT [clientID] FROM [Client] WHERE [name] = '{TzServerFixture.ClientName}'");
				partyID = Convert.ToInt32(SqlStandInFixture.Exec(db, $"INSERT INTO [Party] ([clientFID], [partyNum], [shortName], [name]) VALUES ({clientID}, 700, 'Papeterie', 'Papeterie AG'); SELECT SCOPE_IDENTITY()"));
				productID = Convert.ToInt32(SqlStandInFixture.Exec(db, $"INSERT INTO [PartyProduct] ([partyFID], [productCode]) VALUES ({partyID}, 'Papier'); SELECT SCOPE_IDENTITY()"));
			}

			using (TzClient client = new TzClient())
			{
				LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName(TzServerFixture.ClientName));
				using (var form = new TzFormPartyProduct())
				{
					form.FillData(partyID, null, null);
					var grid = (TzGrid)form.Controls.Find("grid_Products", true).Single();
					grid.ActivateCell(grid.Rows.Cast<TzRow>().Single(), "productCode");
					Press(grid, Keys.F2);
					((IControlsInfo)grid.Columns["productCode"].EditControl).Value = "Papier A4";
					Press(grid, Keys.Enter);
				}
				client.Disconnect();
			}
			using (var db = fixture.OpenDatabase())
				Assert.Equal("Papier A4", Convert.ToString(SqlStandInFixture.Exec(db, $"SELECT [productCode] FROM [PartyProduct] WHERE [partyProductID] = {productID}")).Trim());
		}
	}
}
