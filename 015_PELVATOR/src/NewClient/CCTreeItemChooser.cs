/*
 * Provides a fixed-size palette window from which new tree items are dragged. InitForm builds one
 * painted button each for cost center, group and method; CalculateSize stacks them and fixes the
 * window size, and OnPaintBackground draws them. A left press on a button starts a copy drag of a
 * TreeNode whose Tag is a fresh CCTreeItem of that button's type. While the drag is over this
 * window, the shared CCTreeDragItem follows the cursor; a drop or leave hides it and clears the
 * selection. Closing only hides the window, so Show(Point) can bring it back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using IxtaVik;
using PelriDor;


namespace PelvaTor {
  public class CCTreeItemChooser : TzForm {
    
    #region Constants

    public const int   WS_CHILDWINDOW  = 0x40000000;

    #endregion Constants
    
    #region Fields
    
    private TzLocalizationString           locCCGroup;         // CC Gruppe
    private TzLocalizationString           locCC;              // CC
    private TzLocalizationString           locCCMethod;        // CC Verfahren
    
    private CCTreeView                     m_Parent;
    private CCTreeItemChooserButtons       m_Items;
    
    private int                            m_TzButtonHeight = 24;
    private int                            m_ButtonWidth = 200;
    
    private CCTreeDragItem                 m_DragItem;
    
    private Rectangle                      m_ItemsRect;
    private Font                           m_Font             = null;
    private StringFormat                   m_StrFormat        = null;


    #endregion Fields
    
    #region Constructors
    
    public CCTreeItemChooser( CCTreeView parent ) {
      m_Parent = parent;
      m_DragItem = new CCTreeDragItem( m_Parent );

    }
    #endregion Constructors
    
    #region Properties

    protected override CreateParams CreateParams {
      get {
      CreateParams cp = base.CreateParams;
      return cp;
      }
    }

    public CCTreeItemChooserButtons Items {
      get { return m_Items; }
      set { m_Items = value; }
    }

    /// <summary>
    /// Get Help Topic for this Form
    /// </summary>
    public override TzHelpTopic HelpTopic {                                                                  
      get { return TzHelpTopic.CostCenterDialog; }
    }
    
    #endregion Properties
    
    #region Method
    
    /// <summary>
    /// Berechnet die Größe des Chooser
    /// </summary>
    private void CalculateSize() {

      int Left  = 0;
      int Top   = 0;
      
      // Client height is one button height per item, so three buttons of 24 give a 200 by 72
      // client area. Setting MinimumSize and MaximumSize to the resulting outer size stops the
      // user from resizing it.
      ClientSize = new Size ( m_ButtonWidth, m_TzButtonHeight * m_Items.Count );
      this.MinimumSize = this.MaximumSize = Size;

      // Positionieren der Buttons
      foreach ( CCTreeItemChooserButton btn in m_Items ) {
        btn.Location = new Point ( Left, Top );
        btn.Size     = new Size ( m_ButtonWidth, m_TzButtonHeight );
        // Buttons are stacked with no gap: the tops are 0, 24 and 48 for three items.
        Top += m_TzButtonHeight;
      }
      
      m_ItemsRect = new Rectangle( 0, 0, ClientSize.Width, ClientSize.Height );
    }


    public void Show( Point Location ) {
      this.Location = Location;  

      // With StartPosition set to Manual, the location set first is kept when the window appears.
      Show();
      Invalidate();
    }
    #endregion Method

    #region Events

    protected override void InitForm() {
      base.InitForm();

      this.Name  = "CCTreeItemChooser";
      Text       = "Item Chooser";
      Size       = new Size(200,168);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.Manual;

      AllowDrop = true;
      m_Font = new Font( "Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(204)));
      m_StrFormat = new StringFormat();
      m_StrFormat.Alignment = StringAlignment.Near;
      m_StrFormat.LineAlignment = StringAlignment.Center;
      m_StrFormat.FormatFlags = StringFormatFlags.NoWrap;
      m_StrFormat.Trimming = StringTrimming.EllipsisCharacter; 
      
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

      // Lokale Texte laden
      locCC           = new TzLocalizationString(24501,"Cost Center");
      locCCGroup      = new TzLocalizationString(24502,"Cost Center Group");
      locCCMethod     = new TzLocalizationString(24503,"Cost Center Method");

      // The buttons must exist before CalculateSize, which sizes the window from their count and
      // positions each one.
      m_Items = new CCTreeItemChooserButtons(this);
      m_Items.Add( locCC,      TzCostCenterType.CostCenter);
      m_Items.Add( locCCGroup, TzCostCenterType.Group);
      m_Items.Add( locCCMethod,TzCostCenterType.CCMethod);
      CalculateSize();
      
      // Repaints on a schema change because each button reads its colours and font from
      // SchemaManager.Current while drawing; DoneForm removes this handler again.
      SchemaManager.SchemaChanged += new SchemaManager.SchemaChangedEventHandler(UISchema_SchemaChanged);
    }


    protected override void DoneForm() {
      if ( m_Font != null ) {
        m_Font.Dispose();
        m_Font = null;
      }
      if ( m_StrFormat != null ) {
        m_StrFormat.Dispose();
        m_StrFormat = null;
      }
      
      if ( locCC != null ) {
        locCC.Dispose();
        locCC = null;
      }
      
      if ( locCCGroup != null ) {
        locCCGroup.Dispose();
        locCCGroup = null;
      }
      
      if ( locCCMethod != null ) {
        locCCMethod.Dispose();
        locCCMethod = null;
      }
      
      if (m_Items != null ) {
        m_Items.Dispose();
        m_Items = null;
      }


      m_Parent = null;
      m_DragItem = null;
     
      // A new delegate with the same target and method compares equal, so this removes the handler
      // added in InitForm.
      SchemaManager.SchemaChanged -= new SchemaManager.SchemaChangedEventHandler(UISchema_SchemaChanged);
      base.DoneForm();
    }

    protected override void Localization() {
      base.Localization();

      TextID = 22000;

    }

    #endregion Events

    #region Event Handler

    protected override void OnPaintBackground(PaintEventArgs pevent) {
      base.OnPaintBackground (pevent);
			
      Graphics Graph = pevent.Graphics;
      // Buttons are not controls, so all painting happens here: each button draws itself at its
      // own rectangle on the form's Graphics.
      foreach ( CCTreeItemChooserButton btn in m_Items ) {
        btn.Draw(Graph);
      }
    }

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs args) {
			base.OnMouseDown (args);
			Point    mousepos = new Point (args.X, args.Y);

			if (args.Button == MouseButtons.Left) {
				// Only the first enabled, visible button that contains the point is selected.
				CCTreeItemChooserButton btnFound = null;
				foreach ( CCTreeItemChooserButton btn in m_Items ) {
					if ( btn.Enabled && btn.Visible ) {
						Rectangle rtArea = btn.Rect;
						if ( rtArea.Contains ( mousepos )) {
							btn.Selected = true;
							btnFound = btn;
							break;
						}
					}
				}
        if (btnFound != null) {
          // Deselects every other enabled, visible button still selected from an earlier press.
          foreach ( CCTreeItemChooserButton btn in m_Items ) {
						if ( btn.Enabled && btn.Visible && btn.Selected && (btn != btnFound ) ) {
            btn.Selected = false;
						btn.Focused = false;
					}
				}

				CCTreeItem treeitem = new CCTreeItem();
        ((TzDataRow) btnFound.TreeItem.Row).CopyTo((TzDataRow) treeitem.Row);
				treeitem.Row.Type = btnFound.TreeItem.Row.Type;
				TreeNode node = treeitem.Node;
				node.Tag = treeitem;
				// DoDragDrop returns only when the drag ends; any drop target reads the item back
				// through the node's Tag.
				DoDragDrop( node, DragDropEffects.Copy );
 			}
      }
		}


    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs args) {
      base.OnMouseMove (args);
			Point    mousepos = new Point (args.X, args.Y);
			foreach ( CCTreeItemChooserButton btn in m_Items ) {
        if ( btn.Enabled && btn.Visible && btn.Rect.Contains ( mousepos ) ) {
          if ( !btn.Focused && !btn.Selected ) {
            btn.Focused = true;
          } 
        } else if ( btn.Enabled && btn.Focused && !btn.Selected ) {
          btn.Focused = false;
        }
      }
		}

		
    protected override void OnMouseLeave(EventArgs args) {
      base.OnMouseLeave (args);
			foreach ( CCTreeItemChooserButton btn in m_Items ) {
        // Leaving the window removes every hover highlight except on selected buttons.
        if ( btn.Enabled && btn.Focused && !btn.Selected ) {
          btn.Focused = false;
        }
      }
    }


		protected override void OnDragEnter(DragEventArgs drgevent) {
			if (drgevent.Data.GetDataPresent(typeof(TreeNode))) {
				drgevent.Effect = DragDropEffects.Copy;
				// DragEventArgs coordinates are screen coordinates. The preview is placed 16
				// pixels right of and below the cursor, so a cursor at 300,200 gives 316,216.
				Point mousepos = new Point ( drgevent.X, drgevent.Y );
        TreeNode node = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
				// The dragged node's Tag must be a CCTreeItem, since the preview's setter reads
				// its name and image.
				m_DragItem.TreeItem = node.Tag as CCTreeItem;
				m_DragItem.Show ( new Point ( mousepos.X+16, mousepos.Y+16 ) );
			} else {
				base.OnDragEnter (drgevent);
			}
		}


		protected override void OnDragOver(DragEventArgs drgevent) {
			if (drgevent.Data.GetDataPresent(typeof(TreeNode))) {
				drgevent.Effect = DragDropEffects.Copy;
				Point mousepos = new Point ( drgevent.X, drgevent.Y );
        m_DragItem.Location = new Point ( mousepos.X+16, mousepos.Y+16 );
			} else {
				base.OnDragOver (drgevent);
			}
		}

		protected override void OnDragDrop(DragEventArgs drgevent) {
			if (drgevent.Data.GetDataPresent(typeof(TreeNode))) {
        // A drop here only ends the preview and the selection; this window creates no item.
        m_DragItem.Hide();
				foreach ( CCTreeItemChooserButton btn in m_Items ) {
					if ( btn.Enabled && btn.Selected ) {
						btn.Selected = false;
					}
				}
			} else {
				base.OnDragDrop(drgevent);
			}
 		}

		protected override void OnDragLeave(EventArgs args) {
			base.OnDragLeave (args);
			// Leaving the window mid-drag hides the preview, because the preview follows the
			// cursor only over this window.
			m_DragItem.Hide();
			foreach ( CCTreeItemChooserButton btn in m_Items ) {
				if ( btn.Enabled && btn.Selected ) {
					btn.Selected = false;
				}
			}
   
		}

    /// <summary>
    /// Beim Verlassen nur ausblenden
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
      // Cancelling keeps the form and its buttons alive. Base handlers see the cancelled state,
      // and the window is then only hidden.
      e.Cancel = true;
      base.OnClosing (e);
      Hide();
    }
    
  
    private void UISchema_SchemaChanged() {
      Invalidate();
    }

    #endregion Event Handler
	}
}
