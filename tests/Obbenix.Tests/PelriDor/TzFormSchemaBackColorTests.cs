using System.Drawing;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	/// <summary>
	/// TzForm.UseSchemaBackColor: ein Formular mit der Hintergrundfarbe des Farbschemas folgt einem Wechsel des Schemas,
	/// eines ohne behält seine Farbe.
	/// </summary>
	public class TzFormSchemaBackColorTests
	{
		[Fact]
		public void OnlyAFormWithSchemaBackColorFollowsASchemaChange()
		{
			UISchemaType before = SchemaManager.Type;
			try
			{
				SchemaManager.Type = UISchemaType.Outlook2003;
				using (TzForm withSchema = new TzForm { UseSchemaBackColor = true })
				using (TzForm own = new TzForm { BackColor = Color.Beige })
				{
					Assert.Equal((Color)SchemaManager.Current.BackgroundColor, withSchema.BackColor);

					SchemaManager.Type = UISchemaType.Silver;

					Assert.Equal((Color)SchemaManager.Current.BackgroundColor, withSchema.BackColor);
					Assert.Equal(Color.Beige, own.BackColor);
				}
			}
			finally
			{
				SchemaManager.Type = before;
			}
		}
	}
}
