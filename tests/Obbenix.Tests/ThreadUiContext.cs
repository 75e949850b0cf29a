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
	}
}
