using System;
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

		[Fact]
		public void LocalizeGivesTheEditedTextToTheStringAndToItsControls()
		{
			using (TzForm owner = new TzForm())
			{
				TzLabel label = new TzLabel { Text = "Database name" };
				owner.Controls.Add(label);
				label.TextID = 265001;
				LocString stored = null;
				string text = null, tooltip = null;
				try
				{
					using (TzFormLocalization editor = new TzFormLocalization())
					{
						ThreadUiContext.UnbindStringsOfOtherThreads();
						editor.Init(2);
						stored = LocLanguage.FindById(2)["265001"];
						text = stored.text;
						tooltip = stored.tooltip;

						// der Text des Labels gewählt, neu geschrieben und mit "Lokalisieren" übernommen
						TzButtonEdit strings = Field<TzButtonEdit>(editor, "be_Strings");
						strings.SelectedItem = Assert.Single(strings.Items.Cast<TzRow>(), r => (int)r["stringID"].Value == 265001);
						Field<TzTextBox>(editor, "tb_Text").Text = "Name der Datenbank";
						typeof(TzFormLocalization).GetMethod("btn_Localize_Click", BindingFlags.NonPublic | BindingFlags.Instance)
							.Invoke(editor, new object[] { null, EventArgs.Empty });

						Assert.Equal("Name der Datenbank", TzLocalization.GetLocalization(265001).Text);
						Assert.Equal("Name der Datenbank", label.Text);
						TzRow row = Assert.Single(strings.Items.Cast<TzRow>(), r => (int)r["stringID"].Value == 265001);
						Assert.Equal("Name der Datenbank", row["text"].Value);
					}
				}
				finally
				{
					if (stored != null)
					{
						stored.text = text;
						stored.tooltip = tooltip;
					}
					TzLocalization.Load(1);
				}
			}
		}
	}
}
