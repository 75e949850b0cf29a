using System;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	/// <summary>
	/// Zugriffsrecht gesteuertes General-ComboBox welches wie die intgrierte DropDownList funktioniert.
	/// </summary>
	public class TzToolStripComboBox : ToolStripComboBox, ITzAccessItem
	{
		/// <summary>
		/// Das Entsprechende Element im aktuellen Schema wird geöffnet und die Eigenschaften auf das ToolStripInterface angewandt.
		/// </summary>
		private TzAccessArea accessArea;
		/// <summary>
		/// Zeit, dass die Applikation die Sichtbarkeit intern Steuert        
		/// </summary>
		private bool isGenerated;
		private int ddSelectedIndex;
		private int ddSavedIndex;
		private bool ddProcessed;
		/// <summary>
		/// Gibt an, ob das aktuelle ToolStrip freigegegeben wurde     
		/// </summary>
		private bool isDisposed;
		private TzEventLocker lockItems = new TzEventLocker(true);

		/// <summary>
		/// Wird ausgelößt sobald ein Item nach Verläßt der DropDownListe einen anderen Eintrag zugewiesen wurde
		/// </summary>
		public event EventHandler SelectedItemChanged;

		/// <summary>
		/// Initialisiert ein neues Instanz von der AccessComboBox.
		/// </summary>
		public TzToolStripComboBox()
		{
			Init();
		}

		/// <summary>
		/// Initialisiert ein neues Instanz von der AccessComboBox.
		/// </summary>
		public TzToolStripComboBox(TzAccessArea area)
		{
			this.accessArea = area;

			Init();
		}

		/// <summary>
		/// Initialisierung vom Control
		/// </summary>
		private void Init()
		{
			this.DropDownStyle = ComboBoxStyle.DropDownList;

			UpdateAccess();

			if (TzAccessManager.Instance != null)
			{
				TzAccessManager.Instance.AccessUpdated += new NullEventHandler(Instance_AccessUpdated);
			}
		}

		/// <summary>
		/// Alle verwendeten Resourcen freigeben.
		/// </summary>
		private void Done()
		{
			isDisposed = true;
			this.Events.Dispose();

			if (TzAccessManager.Instance != null)
			{
				// A new delegate with the same target and method compares equal, so this removes
				// the handler added in Init.
				TzAccessManager.Instance.AccessUpdated -= new NullEventHandler(Instance_AccessUpdated);
			}
		}

		/// <summary>
		/// Weist den SelectedIndex wert den SavedIndexWert zu
		/// </summary>
		private void DDInit()
		{
			ddSavedIndex = ddSelectedIndex = SelectedIndex;
		}

		/// <summary>
		/// Fügt ein neues Item mit dem angegebenen Tag hinzu.
		/// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		public int AddItem(object tag)
		{
			return Items.Add(new TzToolStripComboItem(tag));
		}

		/// <summary>
		/// Wird verwendet, wenn von einer DataTable oder anderen variablen DataSource die Items neu gefüllt werden
		/// </summary>
		public void RefreshItems()
		{
			if (ComboBox != null)
			{
				// While locked, OnSelectedIndexChanged returns early, so clearing and refilling
				// the list raises neither SelectedIndexChanged nor SelectedItemChanged.
				lockItems.Lock();
				int selectedIndex = this.SelectedIndex;

				System.Collections.ArrayList itemsArrayList = new System.Collections.ArrayList(Items.Count);
				foreach (object o in Items)
					itemsArrayList.Add(o);

				Items.Clear();

				foreach (object o in itemsArrayList)
					Items.Add(o);

				// The same objects are re-added in the same order, so the old index points at the
				// same entry again.
				this.SelectedIndex = selectedIndex;

				lockItems.Unlock();
				ResizeCombobox();
			}
		}

		/// <summary>
		/// Sichtbarkeit wird aufgrund des verwendeten Schemas angepasst.
		/// </summary>
		private void UpdateAccess()
		{
			if (accessArea == TzAccessArea.Generic) return;

			// The flag lets SetVisibleCore pass this value through unchanged.
			isGenerated = true;

			Visible = Accessed;

			isGenerated = false;
		}

		/// <summary>
		/// Bedingung ist, dass die Combobox im Breite automatisch an den grössten verschachtelten text anpasst.
		/// Die Anpassung der Breite erfolgt, wenn sich der Inhalt der Combobox durch neue Items oder durch Leeren ändert.
		/// </summary>
		public void ResizeCombobox()
		{
			int minWidth = 32;

			try
			{
				foreach (object o in Items)
				{
					string content = o.ToString();

					if (!string.IsNullOrEmpty(content))
					{
						int minWidthReference = minWidth;
						// The width grows in 1-pixel steps until the text fits or half the working
						// area is reached. minWidth carries over between items, so the result fits
						// the widest item. With a start of 32, an item that first fits at 120
						// leaves 120 even if later items are shorter.
						for (int maxWidth = System.Windows.Forms.SystemInformation.WorkingArea.Width / 2; minWidth >= minWidthReference && minWidth <= maxWidth; minWidth += 1)
						{
							int charsFitted;
							int linesFilled;
							System.Drawing.SizeF stringSize = new System.Drawing.SizeF(minWidth - 18, ComboBox.ItemHeight);
							using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromHwnd(ComboBox.Handle))
							{
								graphic.MeasureString(content, this.Font, stringSize, System.Drawing.StringFormat.GenericDefault, out charsFitted, out linesFilled);
							}

							if (charsFitted == content.Length)
							{
								break;
							}
						}
					}
				}
			}
			finally
			{
				// Applied in finally, so the width reached so far is set even if measuring throws.
				this.Width = minWidth;
				this.DropDownWidth = minWidth;
			}
		}

		/// <summary>
		/// Für die alte Zuweisung des Owners
		/// </summary>
		/// <param name="e"></param>
		protected override void OnOwnerChanged(System.EventArgs e)
		{
			base.OnOwnerChanged(e);
			DDInit();
		}

		/// <summary>
		/// Wenn der Index sich geändert hat soll dass Event selecteditemchanche ausgelößt werden
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectedItemChanged(EventArgs e)
		{
			// While the list was open, the event fires only once, on close, and only if the final
			// index differs from the one saved when the list opened.
			if (ddProcessed && ddSelectedIndex != ddSavedIndex)
			{
				if (SelectedItemChanged != null)
				{
					SelectedItemChanged(this, e);
				}
			}
			else if (!ddProcessed && ddSelectedIndex != SelectedIndex)
			{
				if (SelectedItemChanged != null)
				{
					SelectedItemChanged(this, e);
				}
			}
		}

		/// <summary>
		/// Ausprogrammierung der OnSelectIndexItem
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (lockItems.Locked)
				return;

			base.OnSelectedIndexChanged(e);

			if (!ddProcessed)
			{
				OnSelectedItemChanged(e);
			}

			// This is updated after OnSelectedItemChanged runs, so the comparison there still sees
			// the previous index.
			ddSelectedIndex = SelectedIndex;
		}

		/// <summary>
		/// Ausprogrammierung von Drop Down
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDropDown(EventArgs e)
		{
			base.OnDropDown(e);
			DDInit();
			ddProcessed = true;
		}

		/// <summary>
		/// Ausprogrammierung von OnDropDownClosed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDropDownClosed(EventArgs e)
		{
			base.OnDropDownClosed(e);
			OnSelectedItemChanged(e);
			// This is reset only after the close check, so that check still takes the drop-down
			// path.
			ddProcessed = false;
		}

		/// <summary>
		/// Setzen der Sichtbarkeitseigenschaften
		/// </summary>
		/// <param name="visible"></param>
		protected override void SetVisibleCore(bool visible)
		{
			// Visibility changes are ignored after Done has run.
			if (isDisposed) return;

			//Setzen erfgolgt von der Applikation, Wert durchreichen.
			if (isGenerated)
			{
				base.SetVisibleCore(visible);
			}
			else //Setzen erfolgt von extern, Visible ermitteln
			{
				// An outside caller can show the item only when Accessed and hide it only when not
				// Accessed. Any other request is ignored.
				if ((Accessed && visible) || (!Accessed && !visible))
					base.SetVisibleCore(visible);
			}
		}

		/// <summary>
		/// Wird gerufen, wenn die Applikation beendet wird
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) Done();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wird ausgelösst, wenn die Zugriffrechte erneuert wurden.
		/// </summary>
		private void Instance_AccessUpdated()
		{
			if (this.Parent != null && this.Parent.InvokeRequired)
			{
				// BeginInvoke queues the update on the UI thread without waiting for it.
				this.Parent.BeginInvoke(new NullEventHandler(UpdateAccess)); // ohne zu warten (siehe TzToolStripButton)
				return;
			}

			UpdateAccess();
		}

		/// <summary>
		/// Enum Information
		/// </summary>
		public Enum[] ItemEnums
		{
			get { return new Enum[] { accessArea }; }
		}

		/// <summary>
		/// Zum überprüfen, dass es eingeblendet werden darf
		/// </summary>
		public bool Accessed
		{
			get
			{
				return accessArea == TzAccessArea.Generic ? true : TzAccessManager.Accessed(this);
			}
		}
	}
}
