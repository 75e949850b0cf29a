/*
 * A backup and restore wizard window. It builds its settings either from command-line arguments or
 * from a caller's client manager, and hands them to an embedded wizard control. It runs sequences
 * of actions on that control and moves between pages when the control reports a finished action.
 * Three pieces of state tie this together: m_isManagerOwner controls whether Back is allowed and
 * which actions start automatically, m_actionResult guards against starting actions while a run is
 * active, and m_isFinished lets the process page advance once its work is done.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaTor;
using PelriDor;
using IxtaVik;
using DradeRia;

namespace TelbeNix
{
	public partial class TzXMLWizardForm : TzForm
	{
		public static TzXMLWizardForm GetWizardWindow()
		{
			// Every option is read from the command line. Date subfolders are on unless
			// noDateSubFolder is given. In silent mode, ApplySettings runs here, before the form
			// is ever shown.
			TzXMLWizardForm form = new TzXMLWizardForm("Software\\Obbenix Software\\Obbenix\\Obbenix XML Wizard",
				TzCommandLineManager.GetAnyCommandEnum(typeof(TzXMLWizardType)) as TzXMLWizardType?,
				TzCommandLineManager.GetArgValue(TzCredentialCommandArg.server),
				TzCommandLineManager.GetArgValue(TzCredentialCommandArg.login),
				TzCommandLineManager.GetArgValue(TzCredentialCommandArg.pass),
				TzCommandLineManager.GetArgValue(TzXMLWizardCommandArg.passkey),
				TzCommandLineManager.IsCommandEnumPresent(TzCredentialCommandArg.certificate),
				TzCommandLineManager.GetArgValue(TzCredentialCommandArg.certThumbPrint),
				TzCommandLineManager.GetArgValue(TzCredentialCommandArg.dir),
				TzCommandLineManager.GetArgValue(TzXMLWizardCommandArg.template),
				!TzCommandLineManager.IsCommandEnumPresent(TzXMLWizardCommandArg.noDateSubFolder),
				TzCommandLineManager.IsCommandEnumPresent(TzCredentialCommandArg.system),
				TzCommandLineManager.IsCommandEnumPresent(TzXMLWizardCommandArg.auto),
				TzCommandLineManager.IsCommandEnumPresent(TzXMLWizardCommandArg.silent),
				TzCommandLineManager.IsCommandEnumPresent(TzXMLWizardCommandArg.zip),
				TzCommandLineManager.IsCommandEnumPresent(TzXMLWizardCommandArg.force),
				TzCommandLineManager.IsCommandEnumPresent(TzXMLWizardCommandArg.deleteFiles),
				TzCommandLineManager.GetArgValue(TzXMLWizardCommandArg.tag)
			);

			if (form.Silent)
			{
				form.ApplySettings();
			}

			return form;
		}

		// templateName, backupPath: Vorlage und Sicherungsordner statt der gespeicherten (null bzw. leer: die gespeicherten)
		public static TzXMLWizardForm GetWizardWindow(TzXMLWizardType wizardType, TzBaseClientManager manager, string reg_key,
			string templateName = null, string backupPath = null)
		{

			// Settings saved in the profile folder are loaded first and then adjusted. A non-null
			// templateName replaces the saved one even when it is empty, but backupPath replaces
			// it only when it is non-empty.
			TzXMLWizardSettings wizardSettings = TzSettings.LoadSettings<TzXMLWizardSettings>(useProfileFolder : true, null);
			wizardSettings.Init(reg_key, wizardType);
			if (templateName != null)
				wizardSettings.TemplateName = templateName;
			if (!string.IsNullOrEmpty(backupPath))
				wizardSettings.BackupPath = backupPath;

			// Connection details come from the caller's manager, so that connection does not need
			// to be entered again.
			if (manager != null)
			{
				wizardSettings.ServerAddress = manager.ServerAddress;
				wizardSettings.LoginName = manager.LoginName;
				wizardSettings.IsSysLogin = manager.IsSysLogin;
				wizardSettings.UseSSL = manager.UseSSL;
				wizardSettings.CertThumbprint = manager.CertThumbprint;
			}

			TzXMLWizardForm form = new TzXMLWizardForm(wizardSettings, manager);

			return form;
		}

		/// <summary>
		/// True when the form was not given a manager. This enables Back and decides which actions
		/// ApplySettings queues.
		/// </summary>
		private bool m_isManagerOwner = true;
		public TzXMLWizardForm(string reg_key, TzXMLWizardType? wizardType,
			string server, string login, string pass, string passKey,
			bool useSSL, string certThumbPrint,
			string backupPath, string templateName,
			bool useDateFolder, bool sytemLogin, bool auto, bool silent, bool useZip, bool force, bool deleteFiles, string tag)
		{
			m_isManagerOwner = true;

			// A missing wizard type falls back to the enum's default value.
			TzXMLWizardType defaultWizardType = wizardType.GetValueOrDefault();

			TzXMLWizardSettings wizardSettings = TzSettings.LoadSettings<TzXMLWizardSettings>(useProfileFolder : true, null);
			wizardSettings.Init(reg_key, defaultWizardType, server, login, pass, passKey, useSSL, certThumbPrint, backupPath, templateName, useDateFolder, sytemLogin, auto, silent, useZip, force, deleteFiles, tag);

			Init(wizardSettings, null);
		}

		public TzXMLWizardForm(TzXMLWizardSettings wizardSettings, TzBaseClientManager manager)
		{
			// A manager supplied by the caller is not owned by the form.
			m_isManagerOwner = manager == null;

			Init(wizardSettings, manager);
		}

		public override TzHelpTopic HelpTopic => TzHelpTopic.RepoObbenixXMLWizardCom;

		public TzXMLWizardSettings Settings => m_wizardControl.Settings;

		public bool Silent => m_wizardControl.Settings.Silent;

		protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			ApplySettings();
		}

		protected override void Localization()
		{
			base.Localization();

			TextID = (int)TzXMLWindowsCode.WZTITLETTXT;
			gb_SelectAction.TextID = (int)TzXMLWindowsCode.WZACCITION;
			rb_Backup.TextID = (int)TzXMLWindowsCode.WZACBAC;
			rb_Restore.TextID = (int)TzXMLWindowsCode.WZACREST;
			gb_Information.TextID = (int)TzXMLWindowsCode.WZWELPAGEINFORMTXT;
			tb_About.Text = TzLocalization.CreateText((int)TzXMLWindowsCode.WZWELPAGEINFORMTXTT, "Welcome to Obbenix XML Wizard {x}{x}This tool allows you to Import/Export or Backup/Restore Obbenix Client {x}{x}On this stage you have to select action you want wizard helps you to perform.");
		}

		protected override void DoneForm()
		{
			base.DoneForm();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void Init(TzXMLWizardSettings wizardSettings, TzBaseClientManager manager)
		{
			// Events are subscribed after the control's Init, so only OnFinishAction drives the
			// form, through Stop.
			m_wizardControl.Init(wizardSettings, manager, this);

			wizardXML.DialogResult = DialogResult.None;

			m_wizardControl.OnStartAction += m_wizardControl_OnStartAction;
			m_wizardControl.OnStopActions += m_wizardControl_OnStopActions;
			m_wizardControl.OnFinishAction += m_wizardControl_OnFinishAction;
		}

		private void m_wizardControl_OnFinishAction(TzXMLWizardAction e)
		{
			Stop(e);
		}

		private void m_wizardControl_OnStopActions(TzXMLWizardAction e)
		{
		}

		private void m_wizardControl_OnStartAction(TzXMLWizardAction e)
		{
		}

		private TzXMLWizardAction GetSelectedWizardAction()
		{
			if (GetSelectedWizardType() == TzXMLWizardType.Backup)
			{
				return TzXMLWizardAction.ChooseBackup;
			}
			if (GetSelectedWizardType() == TzXMLWizardType.Restore)
			{
				return TzXMLWizardAction.ChooseRestore;
			}
			return TzXMLWizardAction.None;
		}

		private TzXMLWizardType GetSelectedWizardType()
		{
			foreach (object o in gb_SelectAction.Controls)
			{
				// The first checked radio button in the group wins. If none is checked, the result
				// is NONE.
				if (o is TzWizardRadioButton rb_Button && rb_Button.Checked)
				{
					return rb_Button.WizardType;
				}
			}

			return TzXMLWizardType.NONE;
		}

		private void SetSelectedWizardType(TzXMLWizardType wizardType)
		{
			foreach (object o in gb_SelectAction.Controls)
			{
				// Buttons before the match are unchecked and the match is checked, then the loop
				// returns, so buttons after the match keep their state. If no button matches,
				// every button ends up unchecked.
				if (o is TzWizardRadioButton rb_Button)
				{
					if (rb_Button.WizardType == wizardType)
					{
						rb_Button.Checked = true;
						return;
					}
					else
					{
						rb_Button.Checked = false;
					}
				}
			}
		}

		private bool SetWizard()
		{
			return SetWizard(GetSelectedWizardType());
		}

		private bool SetWizard(TzXMLWizardType wizardType)
		{
			return m_wizardControl.SetWizard(wizardType);
		}

		private bool Start(TzXMLWizardAction action)
		{
			return Start(new TzXMLWizardAction[] { action });
		}

		private bool Start(TzXMLWizardAction[] actions)
		{
			// An empty list starts nothing. It happens when the form owns its manager and
			// AutoStart is off.
			if (actions.Length == 0)
			{
				return m_actionResult;
			}

			// When m_actionResult is already true, nothing new is started and true is returned.
			if (m_actionResult)
			{
				m_actionResult = true;
			}
			else
			{
				m_actionResult = false;
				// Next stays disabled and the progress bar animates until Stop undoes both. The
				// label shows only the first action of the list.
				wizardXML.NextEnabled = false;

				lbl_Process.Text = TzLocalization.GetEnumText(actions[0]);
				lbl_Process.Visible = true;
				progress.Visible = true;
				timer_Progress.Start();

				// If the control finishes synchronously, Stop runs inside this call and changes
				// m_actionResult before it is returned.
				m_wizardControl.Start(actions);
			}

			return m_actionResult;
		}

		private bool m_actionResult;
		private bool m_isFinished;

		private void Stop(TzXMLWizardAction resultAction)
		{
			// This value only lasts for the duration of Stop, because it is reset to false at the
			// end.
			m_actionResult = resultAction != TzXMLWizardAction.None;

			timer_Progress.Stop();
			lbl_Process.Visible = false;
			progress.Visible = false;

			wizardXML.NextEnabled = true;

			switch (resultAction)
			{
				case TzXMLWizardAction.Connect:
					// After a connect, the wizard moves to the process page only if the manager
					// has logged in. Otherwise it stays on the welcome page.
					if (m_wizardControl.Manager != null && m_wizardControl.Manager.IsLogined)
					{
						wizardXML.NextTo(pageProcess);
					}

					wizardXML.DialogResult = DialogResult.None;

					break;
				case TzXMLWizardAction.Process:
					// m_isFinished is set before Next is called, so
					// pageProcess_BeforeCloseFromNext lets the page close instead of starting
					// Process again. In silent mode, the form does not advance.
					m_isFinished = true;
					wizardXML.ActivatePage(pageProcess);

					if (!m_wizardControl.Settings.Silent)
					{
						wizardXML.Next();
					}

					break;

				case TzXMLWizardAction.ChooseBackup:
					break;

				case TzXMLWizardAction.ChooseRestore:
					break;
			}

			m_actionResult = false;

			// Back is allowed only when the form owns its manager.
			wizardXML.BackEnabled = m_isManagerOwner;
		}

		private void ApplySettings()
		{
			List<TzXMLWizardAction> actions = new List<TzXMLWizardAction>();

			SetSelectedWizardType(m_wizardControl.Settings.WizardType);

			// With an owned manager and AutoStart, the whole chain runs: choose, connect, then
			// process. Without AutoStart, nothing runs.
			if (m_isManagerOwner)
			{
				if (m_wizardControl.Settings.AutoStart)
				{
					if (m_wizardControl.Settings.WizardType == TzXMLWizardType.Restore)
					{
						actions.Add(TzXMLWizardAction.ChooseRestore);
					}
					else
					{
						actions.Add(TzXMLWizardAction.ChooseBackup);
					}

					actions.Add(TzXMLWizardAction.Connect);
					actions.Add(TzXMLWizardAction.Process);
				}
			}
			else
			{
				// A caller-supplied manager gets choose and connect but not Process, so the
				// process step waits for the user's Next.
				if (m_wizardControl.Settings.WizardType == TzXMLWizardType.Restore)
				{
					actions.Add(TzXMLWizardAction.ChooseRestore);
				}
				else
				{
					actions.Add(TzXMLWizardAction.ChooseBackup);
				}
				actions.Add(TzXMLWizardAction.Connect);
			}

			Start(actions.ToArray());

			if (Visible)
			{
				Activate();
			}
		}

		private void timer_Progress_Tick(object sender, EventArgs e)
		{
			// The bar climbs one step per tick and wraps back to Minimum at Maximum, giving a
			// looping animation with no real progress value.
			if (progress.Value == progress.Maximum)
			{
				progress.Value = progress.Minimum;
			}
			else
			{
				progress.Value++;
			}
		}

		private void pageWelcome_BeforeCloseFromNext(object sender, PageEventArgs e)
		{
			// Leaving the welcome page is always cancelled. It starts the selected choice followed
			// by Connect, and navigation happens later in Stop once Connect finishes. With no
			// radio button checked, the first action is None.
			m_wizardControl.Clear();
			Start(new TzXMLWizardAction[] { GetSelectedWizardAction(), TzXMLWizardAction.Connect });
			e.Cancel = true;
		}

		private void pageWelcome_CloseFromNext(object sender, PageEventArgs e)
		{

		}

		private void pageProcess_ShowFromNext(object sender, EventArgs e)
		{

		}

		private void pageProcess_BeforeCloseFromNext(object sender, PageEventArgs e)
		{
			// The first Next on this page starts Process and cancels the move when Start returns
			// false. The Process branch of Stop then sets m_isFinished and calls Next, which
			// passes through here.
			if (!m_isFinished)
			{
				e.Cancel = !Start(TzXMLWizardAction.Process);
			}
		}

		private void pageProcess_CloseFromBack(object sender, PageEventArgs e)
		{
			// Going back clears the flag, so the next Next on the process page runs Process again.
			m_isFinished = false;
		}
	}
}
