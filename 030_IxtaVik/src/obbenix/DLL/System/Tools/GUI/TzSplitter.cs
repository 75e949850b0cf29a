/*
 * Keeps a splitter's position between sessions through the shared config manager. When the
 * splitter becomes visible, it loads its config item, applies the stored Split and hooks the
 * form's Closing event. Closing copies the live SplitPosition into Split, and disposal saves the
 * item, so Split is captured before it is saved.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

using Microsoft.Win32;
using IxtaVik;

namespace PelriDor
{
	[TzCustomConfigClass]
	public class TzSplitter : Splitter
	{
		private int split = 0;
		[TzConfigItem()]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Split
		{
			get { return split; }
			set { split = value; }
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				LoadItem();
				Form form = FindForm();
				if (form != null)
				{
					form.Closing += new CancelEventHandler(form_Closing);
				}
			}
		}

		private void form_Closing(object sender, CancelEventArgs e)
		{
			Form form = FindForm();
			if (form != null)
			{
				form.Closing -= new System.ComponentModel.CancelEventHandler(form_Closing);
			}

			// Dispose saves Split later, so the current position is copied here, before disposal.
			Split = SplitPosition;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				TzConfigManager.Instance.SaveItem(this);
			}
			base.Dispose(disposing);
		}

		private void LoadItem()
		{
			Control control = TopLevelControl;
			if (this.Name != string.Empty &&
				this.Parent != null &&
				control != null && !control.Disposing)
			{
				TzConfigManager.Instance.LoadItem(this);

				// Values of 20 or less, including the default 0, leave the current position
				// unchanged.
				if (split > 20)
				{
					SplitPosition = split;
				}
			}
		}
	}
}
