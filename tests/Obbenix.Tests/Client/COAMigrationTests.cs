using System.Linq;
using COAMigrationTool;
using DradaVel;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Kontenplan-Migration (015 COAMigrationTool.COAMigration): die Arbeitskopie eines Kontenplans, in der das
	/// Migrations-Gitter und der Positions-Dialog neue Positionen anlegen, verschieben und löschen.
	/// </summary>
	public class COAMigrationTests
	{
		/// <summary>Position des Kontenplans coa in der Gruppe group nach der Position parent.</summary>
		static COATreeView Item(COA coa, int id, string code, COATreeViewType type, COATreeView group, COATreeView parent)
		{
			var t = new COATreeView { ID = id, Code = code, Name = "Position " + code, Type = (int)type };
			t.Group = group;
			t.GroupID = group == null ? 0 : group.ID;
			t.Parent = parent;
			t.ParentID = parent == null ? 0 : parent.ID;
			if (parent != null)
				parent.Next = t;
			(group == null ? coa.Nodes : group.Nodes).Add(t);
			coa.TreeItems.Add(t);
			return t;
		}

		/// <summary>Kontenplan: Gruppe 1 (Konten 100, 101), Gruppe 2 (Konto 200).</summary>
		static COA Sample()
		{
			var coa = new COA { ID = 7 };
			var g1 = Item(coa, 1, "1", COATreeViewType.AccountGroup, null, null);
			var a = Item(coa, 2, "100", COATreeViewType.Account, g1, null);
			Item(coa, 3, "101", COATreeViewType.Account, g1, a);
			var g2 = Item(coa, 4, "2", COATreeViewType.AccountGroup, null, g1);
			Item(coa, 5, "200", COATreeViewType.Account, g2, null);
			return coa;
		}

		static string Codes(COA coa)
		{
			return string.Join(" ", coa.TreeItems.Select(t => new string('.', t.Level) + t.Code));
		}

		[Fact]
		public void NewAndMovedItemsGoIntoTheTargetGroupOfTheCopyOnly()
		{
			COA coa = Sample();
			var m = new COAMigration(coa);

			var n = new COATreeView { Code = "0", Name = "Neues Konto", Type = (int)COATreeViewType.Account };
			m.NewItem(n, "2.2", "1.200");
			n.Code = "201";
			m.ChangeNewItemKey("1.0");

			COATreeView b = m.FindItem(3);
			b.Code = "150";
			// die Migrationsdatei nennt die Positionen mit ihrem ursprünglichen Schlüssel
			m.MoveItem(b, "2.2", "1.201");

			Assert.Equal("1 .100 2 .200 .201 .150", Codes(m));
			Assert.Equal(new[] { "200", "201", "150" }, m.FindItem(4).Nodes.Select(t => t.Code));
			Assert.Same(b, m.FindItem(n.ID).Next);
			Assert.Equal(n.ID, b.ParentID);
			Assert.Null(m.FindItem(2).Next);
			Assert.True(n.ID < 0);
			Assert.True(m.IsKeyExists("1.201"));
			Assert.False(m.IsKeyExists("1.0"));

			// der geladene Kontenplan bleibt, wie er war
			Assert.Equal("1 100 101 2 200", Codes(coa));
			Assert.Equal(2, coa.TreeItems[0].Nodes.Count);
			Assert.Equal("101", coa.TreeItems[2].Code);
		}

		[Fact]
		public void MovingAGroupCarriesItsItemsAndDeleteRelinksTheNeighbours()
		{
			var m = new COAMigration(Sample());

			m.MoveItem(m.FindItem(1), "2.2", "1.200");

			Assert.Equal("2 .200 .1 ..100 ..101", Codes(m));
			Assert.Empty(m.Nodes.Where(t => t.ID == 1));
			Assert.Equal(4, m.FindItem(1).GroupID);

			// eine Kopie der Kopie (Positions-Dialog) hat dieselbe Struktur
			Assert.Equal(Codes(m), Codes(new COAMigration(m)));

			m.DeleteItem(m.FindItem(2));
			Assert.Equal("2 .200 .1 ..101", Codes(m));
			Assert.Null(m.FindItem(3).Parent);
			Assert.Equal(0, m.FindItem(3).ParentID);
			Assert.Null(m.FindItem(2));
		}
	}
}
