using System.Drawing;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	public class UIBarItemTests
	{
		[Fact]
		public void ComboBoxSelectsAnAddedObjectAndFindsItsOwnItems()
		{
			using (UIToolComboBox box = new UIToolComboBox())
			{
				box.Items.AddRange(new object[] { "CHF", "EUR" });
				box.SelectedItem = "EUR";
				Assert.Equal(1, box.SelectedIndex);
				// die Auswahlliste sucht mit ihren eigenen Einträgen
				Assert.Equal(0, box.Items.IndexOf(box.Items.GetComboBoxItem(0)));
			}
		}

		[Fact]
		public void ToolButtonWithoutImageAndCaptionPaints()
		{
			using (Bitmap bitmap = new Bitmap(40, 24))
			using (Graphics g = Graphics.FromImage(bitmap))
			using (UIToolButton button = new UIToolButton())
			{
				button.Text = "Buchen";
				button.ShowCaption = false;
				button.Size = new Size(30, 22);
				TzUIDrawManager.DrawManager.DrawBarButtonBase(button, g);
			}
		}
	}
}
