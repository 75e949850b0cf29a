using System.Linq;
using System.Reflection;
using IxtaVik;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Der Lokalisierungseditor des Clients (015 PelvaTor.TzFormLocalization): Init lädt die Sprache aus den
	/// Lokalisierungsdateien, zeigt die Sprachen und die registrierten Texte in der geladenen Sprache.
	/// </summary>
	public class TzFormLocalizationEditorTests
	{
		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		[Fact]
		public void InitLoadsTheLanguageAndListsTheRegisteredStringsInIt()
		{
			using (TzForm owner = new TzForm())
			{
				TzLabel label = new TzLabel { Text = "Database name" };
				owner.Controls.Add(label);
				label.TextID = 265001;
				try
				{
					using (TzFormLocalization editor = new TzFormLocalization())
					{
						ThreadUiContext.UnbindStringsOfOtherThreads();
						editor.Init(2);

						Assert.Equal(2, editor.CurrentLanguageID);
						Assert.Same(TzLocalization.CurrentLanguage, editor.CurrentLanguage);
						TzComboBox languages = Field<TzComboBox>(editor, "cb_Languages");
						Assert.Equal(TzLocalization.Languages.Count, languages.Items.Count);

						// der Text des Labels ist registriert (er kam vor dem Editor): die Liste zeigt ihn deutsch
						TzButtonEdit strings = Field<TzButtonEdit>(editor, "be_Strings");
						TzRow row = Assert.Single(strings.Items.Cast<TzRow>(), r => (int)r["stringID"].Value == 265001);
						Assert.Equal("Datenbankname", row["text"].Value);
					}
				}
				finally
				{
					TzLocalization.Load(1);
				}
			}
		}
	}
}
