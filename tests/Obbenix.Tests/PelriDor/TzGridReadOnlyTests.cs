using System.Drawing;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	public class TzGridReadOnlyTests
	{
		/// <summary>
		/// Das Gitter der Geldseite (TzMoneyNavPane) formatiert seine Zellen mit einer eigenen Kopie von
		/// StringFormat.GenericTypographic: das gemeinsame GDI+-Objekt, mit dem Mono den Text der TextBoxen und ComboBoxen
		/// zeichnet, bleibt unverändert (sonst standen Konto und Periode der Seite leer).
		/// </summary>
		[Fact]
		public void DrawingTheGridLeavesTheSharedTypographicFormatAlone()
		{
			using (TzGridReadOnlyMoneyTransaction grid = new TzGridReadOnlyMoneyTransaction { Size = new Size(400, 200) })
			using (Bitmap bitmap = new Bitmap(400, 200))
			{
				grid.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 200));
				StringFormat shared = StringFormat.GenericTypographic;
				Assert.Equal(StringAlignment.Near, shared.LineAlignment);
				Assert.Equal(StringAlignment.Near, shared.Alignment);
				Assert.Equal(StringTrimming.None, shared.Trimming);
			}
		}

		/// <summary>
		/// Ein Empfänger von SearchClicked bricht das Filterfenster ab: das Gitter sieht den Abbruch und zeigt es nicht.
		/// </summary>
		[Fact]
		public void HandlerOfSearchClickedCancelsTheFilterForm()
		{
			using (SearchGrid grid = new SearchGrid())
			{
				grid.SearchClicked += (TzColumnReadOnly column, ref bool cancel) => cancel = true;
				Assert.True(grid.ClickSearch(new TzColumnReadOnly("Name", "Name")));
			}
		}

		class SearchGrid : TzGridReadOnly
		{
			public bool ClickSearch(TzColumnReadOnly column)
			{
				bool cancel = false;
				OnSearchClicked(column, ref cancel);
				return cancel;
			}
		}
	}
}
