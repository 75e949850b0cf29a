/*
 * Builds printable key letters from the EBICS server settings and shows them in a print preview,
 * one letter per page. Each public entry point creates one PrintLetterControl per key, fills it
 * with a single public key and its localized captions, and passes the controls in page order to
 * Print. Print does not render the controls as bitmaps. Instead it walks their child controls and
 * draws labels, text boxes, pictures and lines straight onto the page graphics. A page counter
 * shared by the page handler and the custom print button decides which letter goes on each page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Classes.BC.EBICS.PrintLetter
{
	public class PrintKeysHelper
	{
		/// <summary>
		/// Holds the server settings captured at construction; every letter reads its bank name,
		/// IDs and keys from this object.
		/// </summary>
		SelviRel.EBICSServerSettings _settings;
		public PrintKeysHelper(SelviRel.EBICSServerSettings settings)
		{
			_settings = settings;
		}

		/// <summary>
		/// Produces three pages in a fixed order: the authentication key letter, then the
		/// encryption key letter, then the signature key letter.
		/// </summary>
		public void PrintAll(IWin32Window owner, string userName)
		{
			var c1 = CreateControl(_settings, userName);
			FillHiaAuthKeys(c1, _settings);
			var c2 = CreateControl(_settings, userName);
			FillHiaEncrKeys(c2, _settings);
			var c3 = CreateControl(_settings, userName);
			FillIniKeys(c3, _settings);
			Print(owner, c1, c2, c3);
		}

		/// <summary>
		/// Produces only the two HIA pages, authentication first and encryption second.
		/// </summary>
		public void PrintHia(IWin32Window owner, string userName)
		{
			var c1 = CreateControl(_settings, userName);
			FillHiaAuthKeys(c1, _settings);
			var c2 = CreateControl(_settings, userName);
			FillHiaEncrKeys(c2, _settings);
			Print(owner, c1, c2);
		}

		public void PrintIni(IWin32Window owner, string userName)
		{
			var c1 = CreateControl(_settings, userName);
			FillIniKeys(c1, _settings);
			Print(owner, c1);
		}

		/// <summary>
		/// Each control passed in becomes exactly one page, in argument order, so totalPages equals
		/// the number of controls.
		/// </summary>
		void Print(IWin32Window owner, params PrintLetterControl[] controls)
		{
			const int margin = 25;
			// Captured by both lambdas below; the PrintPage event fires once per page and advances
			// this counter.
			int currentPage = 0;
			int totalPages = controls.Length;

			PrintPageEventHandler pageHandler = (s, e) =>
			{
				// The post-increment selects this page's control. With three controls, pages one
				// to three take indices 0, 1 and 2.
				PrintLetterControl publicKeyControl = controls[currentPage++];
				using (Bitmap bmp = new Bitmap(publicKeyControl.Width, publicKeyControl.Height))
				{
					// Skipping zero width avoids dividing by zero; in that case the page keeps its
					// default scale.
					if (publicKeyControl.Width > 0)
					{
						// Scales the drawing so the control's width fills the visible page width.
						// For example, a control 800 wide on a clip 600 wide gives a scale of
						// 0.75, which shrinks every drawn item uniformly.
						e.Graphics.PageScale = (e.Graphics.VisibleClipBounds.Width / (float)publicKeyControl.Width);
					}

					foreach (Control c in publicKeyControl.Controls)
					{
						// Each direct child is treated as a container. Only its children are
						// drawn, shifted by the child's location plus the margin.
						PrintControl(c, e.Graphics, c.Location.X + margin, c.Location.Y + margin);
					}
				}
				if (currentPage < totalPages)
				{
					e.HasMorePages = true;
				}
				else
				{
					// Resetting after the last page lets the preview render again, or a later
					// print run start, from the first letter.
					currentPage = 0;
					e.HasMorePages = false;
				}
			};

			using (PrintDocument printDocument = new PrintDocument())
			{
				printDocument.DefaultPageSettings.Landscape = false;
				printDocument.DefaultPageSettings.Margins = new Margins(margin, margin, margin, margin);
				printDocument.PrintPage += pageHandler;

				using (PrintPreviewDialog printPreview = new PrintPreviewDialog())
				{
					printPreview.Document = printDocument;
					printPreview.WindowState = FormWindowState.Maximized;

					// Any exception while localizing or replacing toolbar items is caught, and the
					// preview still opens with whatever was set before the failure.
					try
					{
						printPreview.Icon = TzForm.ObbenixIcon;
						printPreview.Text = TzLocalization.Localize("ID_PRINT_PREVIEW");

						var printToolStripButton = new ToolStripButton();

						//ToolStrip comes on the second place in the stack of Controls objects
						var toolbar = printPreview.Controls[1] as ToolStrip;

						foreach (ToolStripItem item in toolbar.Items)
						{
							if (item.Name == "closeToolStripButton")
							{
								item.Text = "&" + TzLocalization.Localize("ID_CLOSE");
							}
							else if (item.Name == "pageToolStripLabel")
							{
								item.Text = "&" + TzLocalization.Localize("ID_PAGE");
							}
						}
						// Reuses the first image from the preview toolbar's own image list as the
						// icon for the replacement button.
						printToolStripButton.Image = toolbar.ImageList.Images[0];
						printToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
						printToolStripButton.Click += new System.EventHandler((s, e) =>
						{
							using (PrintDialog printDialog = new PrintDialog())
							{
								printDialog.Document = printDocument;
								// Puts the shared counter back to zero so the printed output
								// starts at the first letter, whatever page the preview rendering
								// stopped at.
								currentPage = 0;
								if (printDialog.ShowDialog(printPreview) == DialogResult.OK)
								{
									printDocument.Print();
								}
							}
						});
						// Swaps the toolbar's first item for the custom button, so printing from
						// the preview goes through a PrintDialog where a printer can be chosen.
						toolbar.Items.RemoveAt(0);
						toolbar.Items.Insert(0, printToolStripButton);
					}
					catch
					{
					}

					// Opening the preview triggers the PrintPage handler for every page.
					printPreview.ShowDialog(owner);
				}
			}
		}

		/// <summary>
		/// Draws the controls recursively, adding each level's location to the offset. For example,
		/// a top-level child at (0,100) gives a shift of (25,125). A panel inside it at (10,10)
		/// then gives (35,135), and a label in that panel at (5,0) is drawn at (40,135). A text
		/// box's text is drawn inside its bounds, and a Line is drawn as a horizontal black stroke
		/// of its own width. Controls of any other type are not drawn themselves; only their
		/// children are.
		/// </summary>
		void PrintControl(Control parent, Graphics g, int shiftX, int shiftY)
		{
			foreach (Control control in parent.Controls)
			{
				int x = control.Location.X + shiftX;
				int y = control.Location.Y + shiftY;
				if (control is Label)
				{
					Label lbl = (Label)control;
					g.DrawString(lbl.Text, lbl.Font, new SolidBrush(lbl.ForeColor), x, y);
				}
				else if (control is TextBox)
				{
					TextBox tb = (TextBox)control;
					g.DrawString(tb.Text, tb.Font, new SolidBrush(tb.ForeColor), new RectangleF(x, y, tb.Width, tb.Height));
				}
				else if (control is PictureBox)
				{
					PictureBox pic = (PictureBox)control;
					g.DrawImage(pic.Image, new Rectangle(x, y, pic.Width, pic.Height));
				}
				else if (control is Line)
				{
					Line l = (Line)control;
					g.DrawLine(new Pen(Color.Black), x, y, x + l.Width, y);
				}
				else
				{
					PrintControl(control, g, x, y);
				}
			}
		}

		/// <summary>
		/// Creates a fresh letter for each page. The date stamp is the moment of creation, and the
		/// customer ID is taken from the settings' PartnerID.
		/// </summary>
		private PrintLetterControl CreateControl(SelviRel.EBICSServerSettings settings, string userNaame)
		{
			return new PrintLetterControl() {
				UserName = userNaame,
				Recipient = settings.BankName,
				Date = DateTime.Now,
				UserID = settings.UserID,
				CustomerID = settings.PartnerID,
			};
		}

		/// <summary>
		/// Each Fill method adds one public key, built from a key and its version, with a localized
		/// caption and version label; the second argument of CreateText is the default text.
		/// </summary>
		private void FillHiaAuthKeys(PrintLetterControl control, SelviRel.EBICSServerSettings settings)
		{
			control.AddPublicKey(
				new LanviRa.EBICS.EbicsPubKey(
					settings.AuthenticationKey,
					settings.AuthenticationVersion
				),
				TzLocalization.CreateText(SID.PublicIdentificationAndAuthenticationKey, "Public identification and authentication key:"),
				TzLocalization.CreateText(SID.IdentificationAndAuthenticationSignatureVersion, "Identification and authentication signature version")
			);
		}


		private void FillHiaEncrKeys(PrintLetterControl control, SelviRel.EBICSServerSettings settings)
		{
			control.AddPublicKey(
				new LanviRa.EBICS.EbicsPubKey(
					settings.EncryptionKey,
					settings.EncryptionVersion
				),
				TzLocalization.CreateText(SID.PublicEncryptionKey, "Public encryption key:"),
				TzLocalization.CreateText(SID.EncryptionVersion, "Encryption Version")
			);
		}

		private void FillIniKeys(PrintLetterControl control, SelviRel.EBICSServerSettings settings)
		{
			control.AddPublicKey(
				new LanviRa.EBICS.EbicsPubKey(
					settings.SignKey,
					settings.SignatureVersion
				),
				TzLocalization.CreateText(SID.ElectronicSignaturePublicKey, "Public key for electronic signature:"),
				TzLocalization.CreateText(SID.ElectronicSignatureVersion, "ES Version")
			);
		}
	}
}
