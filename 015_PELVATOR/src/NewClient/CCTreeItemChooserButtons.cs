/*
 * Implements lightweight painted buttons for the item chooser, together with the collection that
 * owns them. A button is not a control: it keeps its own rectangle and state flags and draws
 * itself into the Graphics the chooser passes. It asks the chooser to repaint its rectangle
 * whenever a drawn property changes. Each button holds a CCTreeItem of its type, which serves as
 * the template for dragged items. The collection sets each button's Parent when adding it, indexes
 * it by caption in a hashtable, and disposes all buttons when it is disposed.
 */
using System;
using System.Collections;
using IxtaVik;
using PelriDor;

namespace PelvaTor {
  public class CCTreeItemChooserButton : IDisposable { 
    
    private int          m_Width = 50;
    private CCTreeItemChooser m_Parent;
    private int          m_Height = 20;
    private int          m_Top;
    private int          m_Left;

    private bool         m_Visible = true;
    private bool         m_Enabled = true;

    private TzLocalizationString m_Caption;
    private System.Drawing.Image    m_Image;

    private bool         m_Selected;
    private bool         m_Focused;
  
    // Item
    private CCTreeItem   m_Item;
  
    private bool disposed = false;
    #region Constructors

    /// <summary>
    /// Parent is still null here and is set by the collection's Add; any setter that calls
    /// Invalidate before then would fail.
    /// </summary>
    public CCTreeItemChooserButton (TzLocalizationString caption, TzCostCenterType type) {
      m_Caption = caption;
      if (m_Caption != null) {
        m_Caption.LocalizeString += new TzLocalizeStringEventHandler(Caption_LocalizeString);
      }
      // Template item whose row the chooser copies for each drag.
      m_Item = new CCTreeItem(type);
    }
    #endregion Constructors
    #region Properties

    public CCTreeItemChooser Parent {
      get { return m_Parent;}
      set { m_Parent = value; }
    }
 
    public bool Focused {
      get { return m_Focused; }
      set { if ( m_Focused != value) { m_Focused = value; Invalidate(); } }
    }

    public bool Selected {
      get { return m_Selected; }
      // Selecting clears Focused without a separate repaint, so the single Invalidate below covers
      // both changes.
      set { if ( m_Selected != value) { 
        m_Selected = value; 
        if ( value ) { 
          m_Focused = false; 
        }
        Invalidate(); 
      } }
    }

    public bool Enabled {
      get { return m_Enabled; }
      set { if ( m_Enabled != value) { m_Enabled = value; Invalidate(); } }
    }

    public bool Visible {
      get { return m_Visible; }
      // Unlike the other flags, changing Visible triggers no repaint.
      set { m_Visible = value; }
    }

    public System.Drawing.Rectangle Rect {
      get { return new System.Drawing.Rectangle( m_Left, m_Top, m_Width, m_Height); }
    }

    public System.Drawing.Size Size {
      get { return new System.Drawing.Size( m_Width, m_Height); }
      set { 
        m_Width = value.Width; 
        m_Height = value.Height; 
        Invalidate();
      }
    }

    public System.Drawing.Point Location {
      get { return new System.Drawing.Point( m_Left, m_Top); }
      set { 
        m_Left = value.X; 
        m_Top = value.Y; 
        Invalidate();
      }
    } 
    
    public int Width {
      get { return m_Width;}
      set { m_Width = value; Invalidate();}
    }

    public int Height {
      get { return m_Height;}
      set { m_Height = value; Invalidate();}
    }

    public System.Drawing.Image Image {
      get { return m_Image;}
      set { m_Image = value; Invalidate();}
    }

    public CCTreeItem TreeItem { 
      get { return m_Item; }
    }


    #endregion Properties

    public void Invalidate() {
      // Repaints only this button's area of the chooser, which then redraws it through its
      // background paint.
      m_Parent.Invalidate ( new System.Drawing.Rectangle ( Location, Size ) );
    }


    public void Draw ( System.Drawing.Graphics g ) {
      DrawButton ( g );
    }

    #region Helpers

    protected virtual void DrawButton ( System.Drawing.Graphics g ) {
      
      int Left   = 0;
      int Top    = 0;
    
      System.Drawing.Drawing2D.LinearGradientBrush brushBk;
      // Selected takes precedence over Focused, which takes precedence over the normal state; a
      // disabled button always uses the normal colours.
      if ( Selected && Enabled ) {
        brushBk = new System.Drawing.Drawing2D.LinearGradientBrush( Rect, SchemaManager.Current.NavigationButtonSelectedColorOne, SchemaManager.Current.NavigationButtonSelectedColorTwo, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
      } else if ( Focused && Enabled ) {
        brushBk = new System.Drawing.Drawing2D.LinearGradientBrush( Rect, SchemaManager.Current.NavigationButtonGotColorOne, SchemaManager.Current.NavigationButtonGotColorTwo, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
      } else {
        brushBk = new System.Drawing.Drawing2D.LinearGradientBrush( Rect, SchemaManager.Current.NavigationButtonLostColorOne, SchemaManager.Current.NavigationButtonLostColorTwo, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
      }
      System.Drawing.SolidBrush brushText;
      if ( Enabled ) {
        brushText = new System.Drawing.SolidBrush ( System.Drawing.Color.Black ); ;
      } else {
        brushText = new System.Drawing.SolidBrush ( System.Drawing.SystemColors.ControlDark );
      }
    
      
      // Fill and border are inset by one pixel within the button rectangle.
      g.FillRectangle( brushBk, m_Left + 1 , m_Top + 1 , Width - 2  , Height - 2 );
      g.DrawRectangle( SchemaManager.Current.BorderColor.Pen, m_Left + 1 , m_Top + 1 , Width - 2 , Height - 2 );

      if ( m_Image != null ) {
        Left   = m_Left + 4; 
        // Centres the image vertically: a 24-pixel-high button with a 16-pixel-high image gives a
        // top of m_Top plus 4.
        Top    = m_Top + ( Height / 2 ) - ( m_Image.Height / 2 );  
        g.DrawImage( m_Image, Left, Top );
      }


      // Text starts after the image. With m_Left 0 and a 16-pixel image, Left is 4 and x is 0 + 8
      // + 16 = 24; without an image, the text starts at m_Left.
      int x = m_Image != null ? m_Left + (Left*2) + m_Image.Height : m_Left;
      int y = m_Top;
      int width = Width - x;
      int height = Height;

      System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF( x,y,width,height);
      System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
      stringFormat.Alignment = System.Drawing.StringAlignment.Near;
      stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
      stringFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
      stringFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter; 

      g.DrawString( m_Caption.Text, SchemaManager.Current.NavigationButtonTextFont, brushText, rectangleF, stringFormat);

      stringFormat.Dispose();
      
      brushText.Dispose();
      brushBk.Dispose();
    }

    #endregion Helpers

    /// <summary>
    /// Standard Dispose  z.B. zum Aufräumen
    /// </summary>
    protected virtual void Dispose (bool disposing) {
      if(!this.disposed) {
        if (disposing) {
          if (m_Caption != null) {
            // Unhooks from the caption so it no longer calls back into this button.
            m_Caption.LocalizeString -= new TzLocalizeStringEventHandler(Caption_LocalizeString);
            m_Caption = null;
          }

          if ( m_Image != null ) {
            m_Image.Dispose();
            m_Image = null;
          }

          m_Parent = null;
          m_Item = null;

        }
      }  
      // Set outside the if, so any later Dispose call does nothing.
      this.disposed = true;
    }

    
    /// <summary>
    /// Aufruf aus Localstring bei Sprachsprachenänderung.
    /// Form Refresh
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void Caption_LocalizeString(object sender, TzLocalizeEventArgs args) {
      Invalidate();
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
   }    


  public class CCTreeItemChooserButtons : CollectionBase,IDisposable { 
    
    private CCTreeItemChooser m_Parent;
    /// <summary>
    /// Maps each caption to its list index, as recorded by Add.
    /// </summary>
    private Hashtable      m_Table;


    public CCTreeItemChooserButtons ( CCTreeItemChooser parent ) {
      m_Parent = parent;
      Init();
    }
    public CCTreeItemChooserButton this [ int index ] {
      get { return ( List [ index ] as CCTreeItemChooserButton ); }
      set { List [ index ] = value; }
    }

    public CCTreeItemChooserButton this [ string index ] {
      get { return ( List [ FindItem(index) ] as CCTreeItemChooserButton ); }
      set { List [ FindItem(index) ] = value; }
    }

    /// <summary>
    /// Clears the list and starts a new table, but unlike Dispose it does not dispose the removed
    /// buttons.
    /// </summary>
    public void Clear() {
      Init();
    }

    public void Add ( TzLocalizationString caption, TzCostCenterType type) {
      CCTreeItemChooserButton btn = new CCTreeItemChooserButton ( caption, type );
      btn.Parent = m_Parent;
      // The count before adding is the new button's index, so the first button gets 0.
      int idx = this.Count;
      List.Add (btn);
      m_Table.Add ((object)caption,(int)idx);
    }

    private void Init() {
      List.Clear();
      m_Table = new Hashtable ( 20 );
    }

    private void Done() {
      // Each button unhooks from its caption and disposes its image before the list and table are
      // dropped.
      foreach ( CCTreeItemChooserButton obj in List ) {
        obj.Dispose();
      }
      List.Clear();
      if ( m_Table != null ) {
        m_Table.Clear();
        m_Table = null;
      }
      m_Parent = null;
    }

    private int FindItem (string text) {
      // A key missing from the table yields null, and the unboxing cast then throws.
      return (int) m_Table[text];
    }

    public void Dispose() {
      Done();
    }   
  }    
}
