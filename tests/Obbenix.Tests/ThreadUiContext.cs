using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Obbenix.Tests
{
	/// <summary>
	/// Macht den Testthread zum UI-Thread, wie Application.Run im Programm: der WinForms-Synchronisationskontext stellt
	/// Post/Send (BackgroundWorker, await, Invoke der Formulare) über ein Control dieses Threads in dessen
	/// Nachrichtenschleife (Application.DoEvents der Tests und des Programms) zu.
	/// Monos WindowsFormsSynchronizationContext stellt alles über ein statisches Control dem Thread zu, der ihn als erster
	/// benutzt hat; der Runner führt die Tests aber auf wechselnden Threads aus, dort meldeten sie sich nie zurück.
	/// </summary>
	public sealed class ThreadUiContext : IDisposable
	{
		static readonly FieldInfo invokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
		readonly SynchronizationContext previous = SynchronizationContext.Current;

		public ThreadUiContext()
		{
			RuntimeHelpers.RunClassConstructor(typeof(WindowsFormsSynchronizationContext).TypeHandle);
			if (invokeControl != null)
			{
				var control = new Control();
				control.CreateControl();
				control.Handle.ToInt64();
				invokeControl.SetValue(null, control);
			}
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
		}

		public void Dispose()
		{
			SynchronizationContext.SetSynchronizationContext(previous);
		}

		/// <summary>
		/// Löst die Texte und Ereignisse von Controls anderer Threads aus der Lokalisierung (TzLocalizationString.Unbind): Controls früherer
		/// Tests, die nicht freigegeben wurden, gehören Threads ohne Nachrichtenschleife; ein Sprachwechsel (TzLocalization.Load)
		/// bliebe in ihrem Control.Invoke stehen.
		/// </summary>
		public static void UnbindStringsOfOtherThreads()
		{
			var objects = (System.Collections.Concurrent.ConcurrentDictionary<int, global::IxtaVik.ITzLocalization>)typeof(global::IxtaVik.TzLocalization)
				.GetField("hashObjects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			FieldInfo context = typeof(global::IxtaVik.TzLocalizationString).GetField("context", BindingFlags.NonPublic | BindingFlags.Instance);
			var strings = new System.Collections.Generic.List<global::IxtaVik.TzLocalizationString>();
			foreach (var first in objects.Values)
				for (var item = first; item != null; item = item.LinkNext)
					if (item is global::IxtaVik.TzLocalizationString text && context.GetValue(text) is Control control && control.InvokeRequired)
						strings.Add(text);
			strings.ForEach(text => text.Unbind());
			// ebenso die Controls anderer Threads an den Ereignissen des Sprachwechsels (z. B. TzComboBox an EndLocalization)
			foreach (string name in new[] { "BeginLocalization", "EndLocalization" })
			{
				FieldInfo field = typeof(global::IxtaVik.TzLocalization).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
				var handlers = (Delegate)field.GetValue(null);
				foreach (Delegate handler in handlers?.GetInvocationList() ?? new Delegate[0])
					if (handler.Target is Control control && control.InvokeRequired)
						field.SetValue(null, Delegate.Remove((Delegate)field.GetValue(null), handler));
			}
		}
	}
}
