/*
 * Stores automation task lists as indented XML and finds the Action or Setup object that belongs
 * to a settings object. SaveTasks and LoadTasks round-trip a List<AutomationTask> through
 * XmlSerializer. The lookup uses only type names: the trailing "Settings" in the settings type's
 * full name is replaced by "Action" or "Setup". The new name is resolved with ReflectionHelper,
 * and the type is created with its parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using TelbeNix;

namespace RenvaVex
{
	public class AutomationHelper
	{
		public const string _settingsName = "Settings";
		public const string _actionName = "Action";
		public const string _setupName = "Setup";

		/// <summary>
		/// Reads the FrequencyResolver attribute from the enum field named by the value, giving
		/// null when that field has none.
		/// </summary>
		public static FrequencyResolver GetFrequencyAttribute(Enum enumField)
		{
			return Attribute.GetCustomAttribute(enumField.GetType().GetField(enumField.ToString()), typeof(FrequencyResolver)) as FrequencyResolver;
		}

		public static string SaveTasks(List<AutomationTask> tasks)
		{
			var ser = new XmlSerializer(typeof(List<AutomationTask>));
			using (StringWriter stringWriter = new StringWriter())
			{
				var xmlWSetting = new XmlWriterSettings();
				xmlWSetting.Indent = true;
				using (XmlWriter writer = XmlWriter.Create(stringWriter, xmlWSetting))
				{
					ser.Serialize(writer, tasks);
				}
				return stringWriter.ToString();
			}
		}

		public static List<AutomationTask> LoadTasks(string tasks)
		{
			var ser = new XmlSerializer(typeof(List<AutomationTask>));
			using (StringReader stringWriter = new StringReader(tasks))
			{
				return ser.Deserialize(stringWriter) as List<AutomationTask>;
			}
		}

		public static object GetActionFromSettings(AutomationTask task)
		{
			return GetActionFromSettings(task.Settings);
		}
		public static object GetActionFromSettings(IActionSettings settings)
		{
			return GetSubSettingsFromSettings(settings, _settingsName, _actionName);
		}

		public static object GetSetupFromSettings(IActionSettings settings)
		{
			return GetSubSettingsFromSettings(settings, _settingsName, _setupName);
		}

		/// <summary>
		/// Only a match in the last replaceFrom.Length characters is replaced, so
		/// RenvaVex.PrintReportSettings becomes RenvaVex.PrintReportAction. The target type must
		/// therefore be in the same namespace and have a public parameterless constructor.
		/// </summary>
		public static object GetSubSettingsFromSettings(ISettings settings, string replaceFrom, string replaceTo)
		{
			var fullName = settings.GetType().FullName;
			var name = new StringBuilder(fullName);
			name.Replace(replaceFrom, replaceTo, (fullName.Length - replaceFrom.Length), replaceFrom.Length);
			// Nicht jede Aktion hat eine Maske (Setup) bzw. eine Ausführung (Action) in diesem Programm: dann null
			var type = ReflectionHelper.GetTypeFrom(name.ToString());
			return type == null ? null : Activator.CreateInstance(type);
		}
	}
}
