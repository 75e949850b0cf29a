using System;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ReactiveUI;
using Splat;

namespace PelvaTor.Controls.SearchBox
{
	#region Anmeldung bei ReactiveUI

	/// <summary>
	/// Was ReactiveUI.WinForms (nicht angeboten) für die Suchfelder beiträgt: Aktivierung der Views (WhenActivated),
	/// Beobachtung der Control-Eigenschaften mit einem Ereignis "NameChanged" (Bind an Text) und der UI-Thread als
	/// RxApp.MainThreadScheduler. Einmal vor dem ersten Suchfeld aufrufen.
	/// </summary>
	public static class TzReactiveWinForms
	{
		private static int registered;

		public static void Register()
		{
			if (Interlocked.Exchange(ref registered, 1) == 1)
				return;

			// ReactiveUI zuerst seine eigenen Dienste anmelden lassen (statischer Konstruktor von RxApp)
			IScheduler scheduler = RxApp.MainThreadScheduler;
			Locator.CurrentMutable.Register(() => new TzControlActivationForViewFetcher(), typeof(IActivationForViewFetcher));
			Locator.CurrentMutable.Register(() => new TzControlObservableForProperty(), typeof(ICreatesObservableForProperty));

			// in Tests bleibt der Scheduler von ReactiveUI (dort läuft keine Nachrichtenschleife)
			if (!ModeDetector.InUnitTestRunner())
			{
				SynchronizationContext context = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
				RxApp.MainThreadScheduler = new SynchronizationContextScheduler(context);
			}
		}
	}

	#endregion

	#region Aktivierung

	/// <summary>
	/// Ein Control ist aktiv, solange es ein Fenster-Handle hat (erzeugt bis zerstört oder entsorgt); das Neuerzeugen
	/// des Handles (RecreateHandle) zählt nicht als Ende.
	/// </summary>
	public class TzControlActivationForViewFetcher : IActivationForViewFetcher
	{
		public int GetAffinityForView(Type view)
		{
			return typeof(Control).IsAssignableFrom(view) ? 10 : 0;
		}

		public IObservable<bool> GetActivationForView(IActivatableView view)
		{
			Control control = view as Control;
			if (control == null)
				return Observable.Return(false);

			IObservable<bool> created = Observable.FromEventPattern<EventHandler, EventArgs>(h => control.HandleCreated += h, h => control.HandleCreated -= h)
				.Select(_ => true);
			IObservable<bool> destroyed = Observable.FromEventPattern<EventHandler, EventArgs>(h => control.HandleDestroyed += h, h => control.HandleDestroyed -= h)
				.Where(_ => !control.RecreatingHandle)
				.Select(_ => false);
			IObservable<bool> disposed = Observable.FromEventPattern<EventHandler, EventArgs>(h => control.Disposed += h, h => control.Disposed -= h)
				.Select(_ => false);

			return Observable.Defer(() => Observable.Return(control.IsHandleCreated))
				.Concat(Observable.Merge(created, destroyed, disposed))
				.DistinctUntilChanged();
		}
	}

	#endregion

	#region Beobachtung der Eigenschaften

	/// <summary>
	/// Meldet die Änderung einer Control-Eigenschaft über ihr Ereignis "NameChanged" (z.B. Text über TextChanged).
	/// </summary>
	public class TzControlObservableForProperty : ICreatesObservableForProperty
	{
		private static EventInfo GetChangedEvent(Type type, string propertyName)
		{
			EventInfo info = type.GetEvent(propertyName + "Changed", BindingFlags.Public | BindingFlags.Instance);
			return info != null && info.EventHandlerType == typeof(EventHandler) ? info : null;
		}

		public int GetAffinityForObject(Type type, string propertyName, bool beforeChanged = false)
		{
			if (beforeChanged || !typeof(Control).IsAssignableFrom(type))
				return 0;
			return GetChangedEvent(type, propertyName) != null ? 8 : 0;
		}

		public IObservable<IObservedChange<object, object>> GetNotificationForProperty(object sender, Expression expression, string propertyName, bool beforeChanged = false, bool suppressWarnings = false)
		{
			EventInfo info = GetChangedEvent(sender.GetType(), propertyName);
			if (info == null)
				return Observable.Never<IObservedChange<object, object>>();

			return Observable.Create<IObservedChange<object, object>>(observer =>
			{
				EventHandler handler = (s, e) => observer.OnNext(new ObservedChange<object, object>(sender, expression, null));
				info.AddEventHandler(sender, handler);
				return Disposable.Create(() => info.RemoveEventHandler(sender, handler));
			});
		}
	}

	#endregion

	#region Events()

	/// <summary>
	/// Ereignisse der WinForms-Controls als Observables (wie die Events()-Erweiterungen von ReactiveUI.Events.WinForms).
	/// Ein fehlendes Control (z.B. FindForm() eines noch nicht eingefügten Felds) liefert nie ein Ereignis.
	/// </summary>
	public static class TzControlEventsExtensions
	{
		public static TzControlEvents Events(this Control control)
		{
			return new TzControlEvents(control);
		}

		public static TzComboBoxEvents Events(this ComboBox comboBox)
		{
			return new TzComboBoxEvents(comboBox);
		}

		public static TzDataGridViewEvents Events(this DataGridView grid)
		{
			return new TzDataGridViewEvents(grid);
		}
	}

	public class TzControlEvents
	{
		private readonly Control control;

		public TzControlEvents(Control control)
		{
			this.control = control;
		}

		protected IObservable<TArgs> FromEvent<THandler, TArgs>(Func<Action<object, TArgs>, THandler> conversion, Action<Control, THandler> add, Action<Control, THandler> remove)
		{
			if (control == null)
				return Observable.Never<TArgs>();
			return Observable.FromEvent<THandler, TArgs>(
				onNext => conversion((s, e) => onNext(e)),
				h => add(control, h),
				h => remove(control, h));
		}

		protected IObservable<EventArgs> FromEvent(Action<Control, EventHandler> add, Action<Control, EventHandler> remove)
		{
			return FromEvent<EventHandler, EventArgs>(a => new EventHandler(a), add, remove);
		}

		public IObservable<EventArgs> Enter
		{
			get { return FromEvent((c, h) => c.Enter += h, (c, h) => c.Enter -= h); }
		}

		public IObservable<EventArgs> Leave
		{
			get { return FromEvent((c, h) => c.Leave += h, (c, h) => c.Leave -= h); }
		}

		public IObservable<EventArgs> LostFocus
		{
			get { return FromEvent((c, h) => c.LostFocus += h, (c, h) => c.LostFocus -= h); }
		}

		public IObservable<EventArgs> LocationChanged
		{
			get { return FromEvent((c, h) => c.LocationChanged += h, (c, h) => c.LocationChanged -= h); }
		}

		public IObservable<EventArgs> VisibleChanged
		{
			get { return FromEvent((c, h) => c.VisibleChanged += h, (c, h) => c.VisibleChanged -= h); }
		}

		public IObservable<MouseEventArgs> MouseDown
		{
			get { return FromEvent<MouseEventHandler, MouseEventArgs>(a => new MouseEventHandler(a), (c, h) => c.MouseDown += h, (c, h) => c.MouseDown -= h); }
		}

		public IObservable<MouseEventArgs> MouseClick
		{
			get { return FromEvent<MouseEventHandler, MouseEventArgs>(a => new MouseEventHandler(a), (c, h) => c.MouseClick += h, (c, h) => c.MouseClick -= h); }
		}

		public IObservable<KeyEventArgs> KeyUp
		{
			get { return FromEvent<KeyEventHandler, KeyEventArgs>(a => new KeyEventHandler(a), (c, h) => c.KeyUp += h, (c, h) => c.KeyUp -= h); }
		}
	}

	public class TzComboBoxEvents : TzControlEvents
	{
		public TzComboBoxEvents(ComboBox comboBox) : base(comboBox)
		{
		}

		public IObservable<EventArgs> DropDown
		{
			get { return FromEvent((c, h) => ((ComboBox)c).DropDown += h, (c, h) => ((ComboBox)c).DropDown -= h); }
		}
	}

	public class TzDataGridViewEvents : TzControlEvents
	{
		public TzDataGridViewEvents(DataGridView grid) : base(grid)
		{
		}

		public IObservable<DataGridViewCellValueEventArgs> CellValueNeeded
		{
			get
			{
				return FromEvent<DataGridViewCellValueEventHandler, DataGridViewCellValueEventArgs>(a => new DataGridViewCellValueEventHandler(a),
					(c, h) => ((DataGridView)c).CellValueNeeded += h, (c, h) => ((DataGridView)c).CellValueNeeded -= h);
			}
		}

		public IObservable<DataGridViewCellMouseEventArgs> ColumnHeaderMouseClick
		{
			get
			{
				return FromEvent<DataGridViewCellMouseEventHandler, DataGridViewCellMouseEventArgs>(a => new DataGridViewCellMouseEventHandler(a),
					(c, h) => ((DataGridView)c).ColumnHeaderMouseClick += h, (c, h) => ((DataGridView)c).ColumnHeaderMouseClick -= h);
			}
		}
	}

	#endregion
}
