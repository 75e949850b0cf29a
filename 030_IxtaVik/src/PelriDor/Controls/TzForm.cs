using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Basis aller Formulare: übersetzter Titel (TextID), Hilfe, InitForm/DoneForm und Lokalisierung.
	/// </summary>
	public class TzForm : System.Windows.Forms.Form
	{
		/// <summary>Symbol des Programms für Fenster, die keine TzForm sind (Druckvorschau des Initialisierungsbriefs)</summary>
		public static System.Drawing.Icon ObbenixIcon
		{
			get { return TzTypesSettings.AppIcon; }
		}

		#region Fields

		private System.ComponentModel.IContainer components = null;
		protected TzHelpProvider helpProvider;
		private TzLocalizationString m_Text;
		private bool m_FormDone;
		private bool m_ConfigActive = true;
		/// <summary>True, sobald das Formular entsorgt ist.</summary>
		protected bool isDisposed;
		/// <summary>True: das Formular führt Aufgaben über _taskManager aus (vom Nachfahren vor InitForm gesetzt).</summary>
		protected bool _withTaskManager;
		/// <summary>Aufgaben des Formulars, nacheinander im UI-Thread (nur mit _withTaskManager).</summary>
		protected TzFormTaskManager _taskManager;
		/// <summary>Erfüllt, sobald das Formular angezeigt ist (Aufgaben warten darauf).</summary>
		protected readonly TaskCompletionSource<bool> _tcsShown = new TaskCompletionSource<bool>();

		#endregion
		#region Properties

		/// <summary>
		/// Übersetzungs-ID des Fenstertitels.
		/// </summary>
		[DefaultValue(0)]
		public int TextID
		{
			get { return m_Text.LocalizationID; }
			set { m_Text.LocalizationID = value; }
		}
		/// <summary>
		/// Lage und Grösse im Normalzustand (Designer der Formulare); wie Location und Size.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Point NormalLocation
		{
			get { return Location; }
			set { Location = value; }
		}
		/// <summary>
		/// Speichert das Formular beim Schliessen seine Einstellungen (SaveConfig)? Vorgabe: ja.
		/// </summary>
		/// <summary>
		/// Hilfethema des Formulars (F1); vorgegeben das der Anwendung (TzTypesSettings.HelpTopic).
		/// </summary>
		[Browsable(false)]
		public virtual TzHelpTopic HelpTopic
		{
			get { return TzTypesSettings.HelpTopic; }
		}
		[Browsable(false)]
		public virtual bool IsConfigActive
		{
			get { return m_ConfigActive; }
			set { m_ConfigActive = value; }
		}

		/// <summary>Dasselbe wie IsConfigActive (Schreibweise von FormBCManagerSettings)</summary>
		protected bool isConfigActive
		{
			get { return IsConfigActive; }
			set { IsConfigActive = value; }
		}
		/// <summary>
		/// false: das Formular schliesst ohne OnCloseRequired (etwa nach dem Senden, wenn nichts mehr zu sichern ist).
		/// </summary>
		[Browsable(false)]
		public bool IsGenerateCloseEvent { get; set; } = true;
		/// <summary>
		/// True: die Hintergrundfarbe des Formulars folgt dem Farbschema (SchemaManager.Current.BackgroundColor, auch nach
		/// einem Wechsel des Schemas). Vorgabe: nein, das Formular behält seine eigene Hintergrundfarbe.
		/// </summary>
		[DefaultValue(false)]
		public bool UseSchemaBackColor
		{
			get { return m_UseSchemaBackColor; }
			set
			{
				m_UseSchemaBackColor = value;
				if (value)
					BackColor = SchemaManager.Current.BackgroundColor;
			}
		}
		private bool m_UseSchemaBackColor;
		[Browsable(false)]
		public System.Drawing.Size NormalSize
		{
			get { return Size; }
			set { Size = value; }
		}

		#endregion
		#region Constructors

		public TzForm() : this(true, true)
		{
		}
		/// <summary>
		/// initForm=false: der Nachfahre ruft InitForm selbst (026 TzFormRights); lokalisiert wird immer.
		/// </summary>
		public TzForm(bool initForm) : this(initForm, true)
		{
		}
		/// <summary>
		/// initForm=false: der Nachfahre ruft InitForm selbst (nach dem Setzen seiner Felder);
		/// localize: Localization() nach InitForm aufrufen.
		/// </summary>
		public TzForm(bool initForm, bool localize)
		{
			m_Localize = localize;
			components = new System.ComponentModel.Container();
			helpProvider = new TzHelpProvider();
			m_Text = new TzLocalizationString(0, this.Text, this);
			m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
			TzTypesSettings.OnDebugModeChanged += new NullEventHandler(OnDebugModeChanged);
			SchemaManager.SchemaChanged += new SchemaManager.SchemaChangedEventHandler(SchemaManager_SchemaChanged);

			if (initForm)
				InitForm();
		}
		private readonly bool m_Localize;

		#endregion
		#region Overridables

		/// <summary>
		/// Aufbau des Formulars; Nachfahren rufen base.InitForm() und dann InitializeComponent().
		/// </summary>
		protected virtual void InitForm()
		{
			this.AutoScaleMode = AutoScaleMode.Font;
			if (_withTaskManager && _taskManager == null)
				_taskManager = new TzFormTaskManager(this);
		}
		/// <summary>
		/// Fehler einer Aufgabe des _taskManager.
		/// </summary>
		protected virtual void OnExceptionHandled(Exception ex)
		{
			TzFormException.ShowException(ex);
		}
		/// <summary>
		/// Abbau des Formulars; wird einmal beim Dispose aufgerufen.
		/// </summary>
		protected virtual void DoneForm()
		{
			TzTypesSettings.OnDebugModeChanged -= new NullEventHandler(OnDebugModeChanged);
			SchemaManager.SchemaChanged -= new SchemaManager.SchemaChangedEventHandler(SchemaManager_SchemaChanged);
			if (m_Text != null)
			{
				m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
				m_Text.Dispose();
			}
			if (helpProvider != null)
			{
				helpProvider.Dispose();
				helpProvider = null;
			}
		}
		/// <summary>
		/// Setzt die TextIDs des Formulars und seiner Controls.
		/// </summary>
		protected virtual void Localization()
		{
		}
		/// <summary>
		/// Nach der Lokalisierung des Formulars.
		/// </summary>
		protected virtual void OnLocalized()
		{
		}
		/// <summary>
		/// Nach dem ersten Anzeigen des Formulars.
		/// </summary>
		protected virtual void OnShowed(EventArgs e)
		{
		}
		/// <summary>
		/// Der Debug-Modus (TzTypesSettings) hat gewechselt.
		/// </summary>
		protected virtual void OnDebugModeChanged()
		{
		}
		/// <summary>
		/// Das Farbschema (SchemaManager) hat gewechselt.
		/// </summary>
		protected virtual void ApplySchema()
		{
		}
		/// <summary>
		/// Das Formular soll geschlossen werden (OnClosing): Nachfahren sichern hier ihren Zustand
		/// oder brechen das Schliessen mit args.Cancel ab.
		/// </summary>
		protected virtual void OnCloseRequired(CancelEventArgs args)
		{
		}

		/// <summary>
		/// Speichert die Einstellungen des Formulars: die Spalten seiner Gitter mit ConfigActive.
		/// </summary>
		public virtual void SaveConfig()
		{
			SaveConfig(this.Controls);
		}
		/// <summary>
		/// Lädt die Einstellungen des Formulars: die Spalten seiner Gitter mit ConfigActive (Gegenstück zu SaveConfig).
		/// </summary>
		public virtual void LoadConfig()
		{
			LoadConfig(this.Controls);
		}
		private static void LoadConfig(Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				TzGrid grid = control as TzGrid;
				if (grid != null && grid.ConfigActive)
					grid.LoadConfig();
				LoadConfig(control.Controls);
			}
		}
		private static void SaveConfig(Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				TzGrid grid = control as TzGrid;
				if (grid != null && grid.ConfigActive)
					grid.SaveConfig();
				SaveConfig(control.Controls);
			}
		}

		#endregion
		#region Single instances

		private static readonly Dictionary<Type, TzForm> instances = new Dictionary<Type, TzForm>();

		/// <summary>
		/// Das eine offene Fenster der Art T: das bestehende (nach vorn geholt) oder ein neues, das init einrichtet;
		/// closed läuft, wenn das neue Fenster geschlossen ist.
		/// </summary>
		public static T GetInstance<T>(Action<T> init = null, Action<T> closed = null) where T : TzForm, new()
		{
			TzForm existing;
			if (instances.TryGetValue(typeof(T), out existing) && !existing.IsDisposed)
			{
				if (existing.WindowState == FormWindowState.Minimized)
					existing.WindowState = FormWindowState.Normal;
				existing.Activate();
				return (T)existing;
			}
			T form = new T();
			instances[typeof(T)] = form;
			form.FormClosed += (s, e) =>
			{
				TzForm current;
				if (instances.TryGetValue(typeof(T), out current) && current == form)
					instances.Remove(typeof(T));
				if (closed != null)
					closed(form);
			};
			if (init != null)
				init(form);
			return form;
		}

		/// <summary>Schliesst das Formular (Handler für Ereignisse wie den Wechsel des Mandanten).</summary>
		protected void CloseHandler(object sender, EventArgs e)
		{
			if (!IsDisposed)
				Close();
		}

		#endregion
		#region Form events

		protected override void OnLoad(EventArgs e)
		{
			if (m_Localize && !DesignMode)
			{
				Localization();
				OnLocalized();
			}
			if (!DesignMode && helpProvider != null && HelpTopic != TzHelpTopic.None)
				helpProvider.SetHelpKeyword(this, HelpTopic);
			base.OnLoad(e);
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			if (!DesignMode && IsGenerateCloseEvent)
				OnCloseRequired(e);
			base.OnClosing(e);
		}
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (!DesignMode && IsConfigActive)
				SaveConfig();
			base.OnFormClosed(e);
		}
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			_tcsShown.TrySetResult(true);
			OnShowed(e);
		}
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			if (helpProvider != null && !hevent.Handled)
				hevent.Handled = helpProvider.ShowHelp(this.ActiveControl ?? this);
			base.OnHelpRequested(hevent);
		}
		void SchemaManager_SchemaChanged()
		{
			if (m_UseSchemaBackColor)
				BackColor = SchemaManager.Current.BackgroundColor;
			ApplySchema();
		}
		protected virtual void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
		{
			this.Text = args.Text;
		}

		#endregion

		/// <summary>
		/// Führt die Aktion im UI-Thread aus (auch aus einem Hintergrund-Thread gerufen): als Aufgabe des _taskManager
		/// nach den anstehenden, ohne ihn über BeginInvoke; der Task endet mit dem Aufruf der Aktion.
		/// </summary>
		protected Task ExecuteAction(Action action)
		{
			if (_taskManager != null)
				return _taskManager.AddTask(action, 0, "ExecuteAction");
			if (!IsHandleCreated || !InvokeRequired)
			{
				action();
				return Task.CompletedTask;
			}
			return Task.Factory.FromAsync(BeginInvoke(action), r => EndInvoke(r));
		}

		#region TzFormTaskManager

		/// <summary>
		/// Aufgaben eines Formulars: jede läuft nach ihrer Wartezeit im UI-Thread, eine nach der anderen;
		/// Fehler gehen an OnExceptionHandled des Formulars.
		/// </summary>
		public class TzFormTaskManager
		{
			private readonly TzForm m_Form;
			private Task m_Last = Task.CompletedTask;
			private readonly object m_Lock = new object();

			public TzFormTaskManager(TzForm form)
			{
				m_Form = form;
			}

			/// <summary>
			/// Reiht die Aufgabe ein; delay: Wartezeit in ms vor dem Start; name: für das Protokoll.
			/// </summary>
			public Task AddTask(Action action, int delay, string name)
			{
				lock (m_Lock)
				{
					m_Last = m_Last.ContinueWith(async _ =>
					{
						if (delay > 0)
							await Task.Delay(delay).ConfigureAwait(false);
						if (!await m_Form._tcsShown.Task.ConfigureAwait(false))
							return;
						try
						{
							if (m_Form.IsDisposed)
								return;
							if (m_Form.InvokeRequired)
								m_Form.Invoke(action);
							else
								action();
						}
						catch (Exception ex)
						{
							TzTypesSettings.LogException("TzFormTaskManager " + name, ex);
							if (!m_Form.IsDisposed)
								m_Form.BeginInvoke(new Action(() => m_Form.OnExceptionHandled(ex)));
						}
					}, TaskScheduler.Default).Unwrap();
					return m_Last;
				}
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && !m_FormDone)
			{
				m_FormDone = true;
				isDisposed = true;
				_tcsShown.TrySetResult(false);
				DoneForm();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
