using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Meldung der CLib (026 IxtaVik.TzFormMbox, unter Xvfb): zeigt den Text mit dem Fragezeichen (Resources.Question);
	/// ohne Optionen wird das Fenster niedriger und behält seine Höhe.
	/// </summary>
	public class TzFormMboxTests
	{
		static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		[Fact]
		public void TheMessageIsShownAndWithoutOptionsTheWindowIsLowerAndFixed()
		{
			using (TzFormMbox form = new TzFormMbox())
			{
				form.Message = "Wollen Sie den Mandanten wirklich löschen?";
				form.Show();
				Application.DoEvents();

				Assert.Equal(form.Message, Field<Label>(form, "tb_Text").Text);
				Assert.NotNull(Field<PictureBox>(form, "pictureBox1").Image);
				Assert.False(Field<TableLayoutPanel>(form, "tlp_Options").Visible);
				// die Höhe steht fest (kein Ziehen) und ist ohne Optionen kleiner als die des Designers (MinimumSize 144)
				Assert.Equal(form.MinimumSize.Height, form.Height);
				Assert.Equal(form.MaximumSize.Height, form.Height);
				Assert.True(form.Height < 144, "Höhe " + form.Height);
				form.Close();
			}
		}
	}
}
