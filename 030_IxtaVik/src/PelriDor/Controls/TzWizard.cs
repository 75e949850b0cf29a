using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region PageEventArgs

	/// <summary>
	/// Seitenwechsel des Assistenten: Page ist die nächste Seite (änderbar), Cancel bricht den Wechsel ab.
	/// </summary>
	public class PageEventArgs : CancelEventArgs
	{
		public PageEventArgs(TzWizardPage page)
		{
			Page = page;
		}
		public TzWizardPage Page { get; set; }
	}

	#endregion
	#region TzWizardPage

	/// <summary>
	/// Seite eines Assistenten (TzWizard).
	/// </summary>
	public class TzWizardPage : System.Windows.Forms.Panel
	{
		/// <summary>Weiter beendet auf dieser Seite den Assistenten.</summary>
		[DefaultValue(false)]
		public bool IsFinishPage { get; set; }

		public event EventHandler ShowFromNext;
		public event EventHandler ShowFromBack;
		public event PageEventHandler BeforeCloseFromNext;
		public event PageEventHandler CloseFromNext;
		public event PageEventHandler CloseFromBack;

		public TzWizardPage()
		{
			this.Dock = DockStyle.Fill;
		}

		internal void OnShowFromNext(TzWizard wizard)
		{
			if (ShowFromNext != null) ShowFromNext(wizard, EventArgs.Empty);
		}
		internal void OnShowFromBack(TzWizard wizard)
		{
			if (ShowFromBack != null) ShowFromBack(wizard, EventArgs.Empty);
		}
		internal void OnBeforeCloseFromNext(TzWizard wizard, PageEventArgs e)
		{
			if (BeforeCloseFromNext != null) BeforeCloseFromNext(wizard, e);
		}
		internal void OnCloseFromNext(TzWizard wizard, PageEventArgs e)
		{
			if (CloseFromNext != null) CloseFromNext(wizard, e);
		}
		internal void OnCloseFromBack(TzWizard wizard, PageEventArgs e)
		{
			if (CloseFromBack != null) CloseFromBack(wizard, e);
		}
	}

	#endregion
	#region TzWizard

	/// <summary>
	/// Assistent: zeigt seine Seiten (Pages) nacheinander mit Zurück, Weiter/Fertig und Abbrechen.
	/// </summary>
	public class TzWizard : System.Windows.Forms.UserControl
	{
		#region Fields

		private readonly List<TzWizardPage> m_Pages = new List<TzWizardPage>();
		private readonly Stack<TzWizardPage> m_History = new Stack<TzWizardPage>();
		private TzWizardPage m_Page;
		private TzPanel pnl_Buttons;
		private TzButton btn_Back;
		private TzButton btn_Next;
		private TzButton btn_Cancel;
		private ProgressBar progressBar;
		private string m_NextCaption;
		private string m_FinishCaption;

		#endregion
		#region Events

		public event CancelEventHandler CloseFromCancel;
		public event CancelEventHandler CloseFromFinish;

		#endregion
		#region Constructor

		public TzWizard()
		{
			btn_Back = new TzButton();
			btn_Next = new TzButton();
			btn_Cancel = new TzButton();
			progressBar = new ProgressBar();
			pnl_Buttons = new TzPanel();
			pnl_Buttons.Dock = DockStyle.Bottom;
			pnl_Buttons.Height = 40;
			progressBar.Visible = false;
			progressBar.Style = ProgressBarStyle.Marquee;
			progressBar.SetBounds(8, 12, 150, 16);
			btn_Back.Text = TzLocalization.CreateText(520028, "< Back");
			btn_Cancel.Text = TzLocalization.CreateText(520001, "Cancel");
			btn_Back.Click += delegate { Back(); };
			btn_Next.Click += delegate { Next(); };
			btn_Cancel.Click += delegate { Cancel(); };
			pnl_Buttons.Controls.AddRange(new Control[] { progressBar, btn_Back, btn_Next, btn_Cancel });
			this.Controls.Add(pnl_Buttons);
			SetButtonsWidth(75);
			DialogResult = DialogResult.OK;
			UseProcessKeys = true;
			isActivateFirstPage = true;
		}

		#endregion
		#region Properties

		/// <summary>Die Seiten in ihrer Reihenfolge.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<TzWizardPage> Pages
		{
			get { return m_Pages; }
		}
		/// <summary>Die angezeigte Seite.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzWizardPage Page
		{
			get { return m_Page; }
			set { ActivatePage(value); }
		}
		public bool NextEnabled
		{
			get { return btn_Next.Enabled; }
			set { btn_Next.Enabled = value; }
		}
		public bool BackEnabled
		{
			get { return btn_Back.Enabled; }
			set { btn_Back.Enabled = value; }
		}
		public bool CancelEnabled
		{
			get { return btn_Cancel.Enabled; }
			set { btn_Cancel.Enabled = value; }
		}
		public bool BackVisible
		{
			get { return btn_Back.Visible; }
			set { btn_Back.Visible = value; }
		}
		public bool CancelVisible
		{
			get { return btn_Cancel.Visible; }
			set { btn_Cancel.Visible = value; }
		}
		/// <summary>Enter geht weiter, Escape bricht ab.</summary>
		[DefaultValue(true)]
		public bool UseProcessKeys { get; set; }
		/// <summary>Beim Laden die erste Seite zeigen.</summary>
		[DefaultValue(true)]
		public bool isActivateFirstPage { get; set; }
		/// <summary>Ergebnis des Formulars nach Fertig (None: das Formular bleibt offen).</summary>
		[DefaultValue(DialogResult.OK)]
		public DialogResult DialogResult { get; set; }

		#endregion
		#region Navigation

		/// <summary>Zeigt die Seite, ohne Ereignisse der alten Seite.</summary>
		public void ActivatePage(TzWizardPage page)
		{
			if (page == null)
				return;
			if (!this.Controls.Contains(page))
				this.Controls.Add(page);
			foreach (TzWizardPage p in m_Pages)
				if (p != page)
					p.Visible = false;
			m_Page = page;
			page.Visible = true;
			page.BringToFront();
			RefreshPage();
		}
		/// <summary>Weiter zur nächsten Seite; auf einer Fertig-Seite: Fertig.</summary>
		public void Next()
		{
			int index = m_Pages.IndexOf(m_Page);
			NextTo(index >= 0 && index + 1 < m_Pages.Count ? m_Pages[index + 1] : null, true);
		}
		/// <summary>Weiter zu einer bestimmten Seite, ohne BeforeCloseFromNext der Seite: die Masken springen so aus diesem
		/// Ereignis heraus (026 TzXMLWizardForm.Stop, TzFormObbenixInstances.pageSQL_BeforeCloseFromNext).</summary>
		public void NextTo(TzWizardPage page)
		{
			NextTo(page, false);
		}
		private void NextTo(TzWizardPage page, bool ask)
		{
			if (m_Page == null)
			{
				ActivatePage(page);
				return;
			}
			PageEventArgs e = new PageEventArgs(page);
			if (ask)
				m_Page.OnBeforeCloseFromNext(this, e);
			if (e.Cancel)
				return;
			if (m_Page.IsFinishPage || e.Page == null)
			{
				Finish();
				return;
			}
			m_Page.OnCloseFromNext(this, e);
			if (e.Cancel || e.Page == null)
				return;
			m_History.Push(m_Page);
			ActivatePage(e.Page);
			e.Page.OnShowFromNext(this);
		}
		/// <summary>Zurück zur vorher gezeigten Seite.</summary>
		public void Back()
		{
			if (m_Page == null)
				return;
			TzWizardPage previous = m_History.Count > 0 ? m_History.Peek() : null;
			if (previous == null)
			{
				int index = m_Pages.IndexOf(m_Page);
				previous = index > 0 ? m_Pages[index - 1] : null;
			}
			PageEventArgs e = new PageEventArgs(previous);
			m_Page.OnCloseFromBack(this, e);
			if (e.Cancel || e.Page == null)
				return;
			while (m_History.Count > 0 && m_History.Pop() != e.Page) { }
			ActivatePage(e.Page);
			e.Page.OnShowFromBack(this);
		}
		private void Finish()
		{
			CancelEventArgs e = new CancelEventArgs();
			if (CloseFromFinish != null)
				CloseFromFinish(this, e);
			if (e.Cancel || DialogResult == DialogResult.None)
				return;
			CloseForm(DialogResult);
		}
		private void Cancel()
		{
			CancelEventArgs e = new CancelEventArgs();
			if (CloseFromCancel != null)
				CloseFromCancel(this, e);
			if (!e.Cancel)
				CloseForm(DialogResult.Cancel);
		}
		private void CloseForm(DialogResult result)
		{
			Form form = this.FindForm();
			if (form != null && form.Modal)
				form.DialogResult = result;
			else if (form != null)
				form.Close();
		}
		/// <summary>Setzt, ob die Seite den Assistenten beendet.</summary>
		public void SetFinishPage(TzWizardPage page, bool isFinish)
		{
			page.IsFinishPage = isFinish;
			RefreshPage();
		}
		/// <summary>Passt die Schaltflächen der angezeigten Seite an.</summary>
		public void RefreshPage()
		{
			bool finish = m_Page != null && m_Page.IsFinishPage;
			btn_Next.Text = finish
				? (m_FinishCaption ?? TzLocalization.CreateText(520030, "Finish"))
				: (m_NextCaption ?? TzLocalization.CreateText(520029, "Next >"));
			btn_Back.Enabled = m_Page != null && (m_History.Count > 0 || m_Pages.IndexOf(m_Page) > 0);
		}
		/// <summary>Setzt den Fokus auf das erste Control (der Seite oder des angegebenen Controls).</summary>
		public void FocusNext(Control control = null)
		{
			Control parent = control ?? m_Page;
			if (parent != null)
				parent.SelectNextControl(null, true, true, true, true);
		}

		#endregion
		#region Buttons

		public void SetNextCaption(string caption)
		{
			m_NextCaption = caption;
			RefreshPage();
		}
		public void SetNextCaption(int textID, string caption)
		{
			SetNextCaption(textID > 0 ? TzLocalization.CreateText(textID, caption) : caption);
		}
		public void RestoreNextCaption()
		{
			SetNextCaption(null);
		}
		public void SetFinishCaption(string caption)
		{
			m_FinishCaption = caption;
			RefreshPage();
		}
		public void RestoreFinishCaption()
		{
			SetFinishCaption(null);
		}
		public void SetCancelCaption(string caption)
		{
			btn_Cancel.Text = caption;
		}
		public void SetCancelCaption(int textID, string caption)
		{
			SetCancelCaption(textID > 0 ? TzLocalization.CreateText(textID, caption) : caption);
		}
		/// <summary>
		/// Hinweis neben der Schaltfläche Weiter (mit dem Symbol des provider); leerer Text nimmt ihn weg.
		/// </summary>
		public void SetInfo(ErrorProvider provider, string text)
		{
			provider.SetIconAlignment(btn_Next, ErrorIconAlignment.MiddleLeft);
			provider.SetError(btn_Next, text ?? string.Empty);
		}
		public void RestoreCancelCaption()
		{
			btn_Cancel.Text = TzLocalization.CreateText(520001, "Cancel");
		}
		public void SetButtonsWidth(int width)
		{
			foreach (Button button in new Button[] { btn_Back, btn_Next, btn_Cancel })
				button.Size = new Size(width, 23);
			LayoutButtons();
		}
		public void SetPanelHeight(int height)
		{
			pnl_Buttons.Height = height;
			LayoutButtons();
		}
		public void ShowProgressBar(bool show)
		{
			progressBar.Visible = show;
		}
		private void LayoutButtons()
		{
			int top = (pnl_Buttons.Height - btn_Next.Height) / 2;
			int x = pnl_Buttons.Width - 8;
			foreach (Button button in new Button[] { btn_Cancel, btn_Next, btn_Back })
			{
				x -= button.Width;
				button.Location = new Point(x, top);
				button.Anchor = AnchorStyles.Right | AnchorStyles.Top;
				x -= button == btn_Cancel ? 8 : 2;
			}
		}

		#endregion
		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			LayoutButtons();
			if (isActivateFirstPage && m_Page == null && m_Pages.Count > 0)
			{
				ActivatePage(m_Pages[0]);
				m_Pages[0].OnShowFromNext(this);
			}
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (pnl_Buttons != null)
				LayoutButtons();
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (UseProcessKeys && keyData == Keys.Escape && btn_Cancel.Enabled && btn_Cancel.Visible)
			{
				Cancel();
				return true;
			}
			if (UseProcessKeys && keyData == Keys.Enter && btn_Next.Enabled && !(ActiveControl is TextBoxBase && ((TextBoxBase)ActiveControl).Multiline))
			{
				Next();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion
	}

	#endregion
}
