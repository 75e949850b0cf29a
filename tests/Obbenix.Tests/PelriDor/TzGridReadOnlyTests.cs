using System.Drawing;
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
	}
}
