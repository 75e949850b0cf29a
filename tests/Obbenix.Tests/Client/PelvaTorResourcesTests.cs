using System.Drawing;
using System.Resources;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Bilder des PelvaTor (PelvaTor.Properties.Resources): die Navigationsschaltflächen und Symbole, die das
	/// Hauptfenster und die Formulare lesen, liegen in der Bibliothek, jedes in der Art, die sein Aufrufer erwartet.
	/// </summary>
	public class PelvaTorResourcesTests
	{
		[Fact]
		public void NavigationImagesAreBitmapsAndStatusSymbolsAreIcons()
		{
			ResourceManager resources = new ResourceManager("PelvaTor.Properties.Resources", typeof(PelvaTor.TzClientSettings).Assembly);

			foreach (string name in new[] { "NavClient", "NavCOA", "NavGeneralLedger", "ObbenixLogo", "stop", "automationRun" })
				Assert.IsType<Bitmap>(resources.GetObject(name));

			// Symbole: die Aufrufer nehmen .ToBitmap() bzw. ErrorProvider.Icon
			foreach (string name in new[] { "info1", "warning", "online", "offline", "attachment" })
			{
				Icon icon = Assert.IsType<Icon>(resources.GetObject(name));
				Assert.NotNull(icon.ToBitmap());
			}
		}
	}
}
