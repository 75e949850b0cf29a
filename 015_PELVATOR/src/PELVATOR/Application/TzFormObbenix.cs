/*
 * A fixed-size white window with no control box paints a logo and a localized version string on
 * its background. The version text comes from a TzLocalizationVersionString, and its TextChanged
 * event triggers a repaint so the label in the bottom-left corner follows updates. The constructor
 * also registers a help keyword for the form through TzHelpProvider. Dispose detaches and disposes
 * both helpers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using IxtaVik;


namespace PelvaTor
{

	public class TzFormObbenix : Form
	{
		Rectangle logoRect = new Rectangle(0, 100, 400, 100);
		Rectangle vistaRect = new Rectangle(245, 218, 60, 87);
		Rectangle win7Rect = new Rectangle(320, 226, 60, 72);
		Bitmap vistaBitmap = Properties.Resources.EN_Cert_Win_Vista_rgb;
		Bitmap win7Bitmap = Properties.Resources.EN_w7_comp_rgb_S;

		private TzLocalizationVersionString loc_Version;
		private TzHelpProvider helpProvider;

		public TzFormObbenix()
		{
			InitializeComponent();

			Icon = TzTypesSettings.AppIcon;

			loc_Version = new TzLocalizationVersionString();
			loc_Version.TextChanged += new EventHandler(loc_Version_TextChanged);

			// Only these three language values replace the bitmaps; any other value keeps the
			// English defaults set by the field initializers.
			switch (TzTypesSettings.ProductLanguage)
			{
				case 1031:
					vistaBitmap = Properties.Resources.DE_Cert_Win_Vista_rgb;
					win7Bitmap = Properties.Resources.DE_w7_comp_rgb_S;
					break;
				case 1033:
					vistaBitmap = Properties.Resources.EN_Cert_Win_Vista_rgb;
					win7Bitmap = Properties.Resources.EN_w7_comp_rgb_S;
					break;
				case 1036:
					vistaBitmap = Properties.Resources.FR_Cert_Win_Vista_rgb;
					win7Bitmap = Properties.Resources.FR_w7_comp_rgb_S;
					break;
			}
			Invalidate();
			helpProvider = new TzHelpProvider();

			helpProvider.SetHelpKeyword(this, TzHelpTopic.GsPartnerLogin);
			helpProvider.SetShowHelp(this, true);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// The null checks and resets to null make a second Dispose call skip this cleanup.
			if (loc_Version != null)
			{
				loc_Version.TextChanged -= new EventHandler(loc_Version_TextChanged);
				loc_Version.Dispose();
				loc_Version = null;
			}
			if (helpProvider != null)
			{
				helpProvider.SetShowHelp(this, false);
				helpProvider.Dispose();
				helpProvider = null;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			Graphics g = e.Graphics;
			{
				string s = loc_Version.Text;
				g.DrawImage(PelvaTor.Properties.Resources.ObbenixLogo, logoRect);
				// The text starts 8 px from the left and 24 px above the form's outer height, so
				// it stays near the bottom edge of the fixed 400 x 320 client area.
				g.DrawString(s, SystemFonts.DefaultFont, SystemBrushes.ControlText, 8, Height - 24);
			}
		}

		private void loc_Version_TextChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			// 
			// TzFormObbenix
			//
			this.BackColor = Color.White;
			ClientSize = new Size(400, 320);
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximumSize = new Size(402, 322);
			MinimumSize = new Size(402, 322);
			Name = "TzFormObbenix";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
		}
	}
}
