/*
 * Five ToolStrip items (split button, status label, status item, button, drop-down button) bind
 * their text to a TzLocalizationString and the button and drop-down button also hide themselves by
 * access rights. When an item gets a parent while it had none, OnParentChanged creates the
 * localization object from textID and the current Text, and its LocalizeString event writes Text
 * and ToolTipText back. When the parent becomes null, the handler is removed and the object is
 * disposed. The TextID setter formats Text through TzLocalization.CreateText before that binding
 * and forwards the ID to the live object after it. While the button and drop-down button have a
 * parent, they listen to TzAccessManager.Instance.AccessUpdated and set Visible from Accessed,
 * marshalling to the strip's thread when needed.
 */
namespace PelriDor;

using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

/// <summary>
/// Split button with localized text and tooltip, optional removal of '&amp;' and an image that is
/// kept across text updates.
/// </summary>
public class TzToolStripSplitButton : ToolStripSplitButton, ILocItem
{
	#region Localization

    /// <summary>
    /// Stays -1 until TextID is assigned, and is passed unchanged to the localization object on
    /// attach.
    /// </summary>
    private int textID = -1;
    private TzLocalizationString locText;
	/// <summary>
	/// When true, OnTextChanged removes every '&amp;'. Its own Text assignment re-enters once,
	/// finds none left and stops, so "&amp;Open" becomes "Open".
	/// </summary>
	public bool replaceText = false;

    /// <summary>
    /// Before the item has a parent, the ID is turned into Text directly. After that, the bound
    /// object receives the ID and reports the new text back through LocalizeString.
    /// </summary>
    public int TextID
    {
        get
        {
            return textID;
        }
        set
        {
            textID = value;
            if (locText == null)
            {
                this.Text = TzLocalization.CreateText(textID, this.Text);
            }
            else
            {
                locText.LocalizationID = value;
            }
        }
    }
	#endregion

	#region Constructor

    public TzToolStripSplitButton() : base()
    {
        Init();
    }

    public TzToolStripSplitButton(string text) : base (text)
    {
        Init();
    }

    private void Init()
    {
    }

    /// <summary>
    /// Releases the component's event handler list, and is reached only from Dispose(true).
    /// </summary>
    private void Done()
    {
        this.Events.Dispose();
    }

	#endregion

	#region Events

    protected override void OnTextChanged (EventArgs e)
    {
		if(replaceText && this.Text.Contains("&"))
		{
			this.Text = this.Text.Replace("&", "");
		}
        base.OnTextChanged (e);
    }
	
    /// <summary>
    /// The localization object exists only while the item sits on a strip. Moving between two
    /// non-null strips keeps the existing one.
    /// </summary>
    protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
    {
        if (oldParent == null)
        {
            locText = new TzLocalizationString(textID, this.Text, null);
            locText.LocalizeString += new TzLocalizeStringEventHandler(locText_LocalizeString);
            // The localized text replaces the designer text as soon as the item is attached.
            this.Text = locText.Text;
        }
        if (newParent == null)
        {
            if (locText != null)
            {
                // A fresh delegate instance still removes the handler, because delegate equality
                // compares target and method.
                locText.LocalizeString -= new TzLocalizeStringEventHandler(locText_LocalizeString);
                locText.Dispose();
                locText = null;
            }
        }
        base.OnParentChanged(oldParent, newParent);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Done();
        }
        base.Dispose(disposing);
    }

    private void locText_LocalizeString(object sender, TzLocalizeEventArgs args)
    {
        // The image is set back after Text and ToolTipText change, so the update leaves the same
        // image in place.
        Image oldImage = this.Image;
        this.Image = null;

        this.Text = args.Text;
        this.ToolTipText = args.ToolTipText;

        this.Image = oldImage;
    }

	#endregion
}

/// <summary>
/// Status label with localized text, bound like the split button but passing the new parent to the
/// localization object.
/// </summary>
public class TzToolStripStatusLabel : ToolStripStatusLabel
{
	#region Localization

    /// <summary>
    /// Protected, so TzToolStripStatusItem can read locText to build its combined text.
    /// </summary>
    protected int textID = -1;
    protected TzLocalizationString locText;

    public int TextID
    {
        get
        {
            return textID;
        }
        set
        {
            textID = value;
            if (locText == null)
            {
                this.Text = TzLocalization.CreateText(textID, this.Text);
            }
            else
            {
                locText.LocalizationID = value;
            }
        }
    }
	#endregion

	#region Constructor

    public TzToolStripStatusLabel() : base()
    {
        Init();
    }

    public TzToolStripStatusLabel(string text) : base(text)
    {
        Init();
    }

    private void Init()
    {
    }

    private void Done()
    {
        this.Events.Dispose();
    }

	#endregion

	#region Events

    protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
    {
        if (oldParent == null)
        {
            locText = new TzLocalizationString(textID, this.Text, newParent);
            locText.LocalizeString += new TzLocalizeStringEventHandler(locText_LocalizeString);
            this.Text = locText.Text;
        }
        if (newParent == null)
        {
            if (locText != null)
            {
                locText.LocalizeString -= new TzLocalizeStringEventHandler(locText_LocalizeString);
                locText.Dispose();
                locText = null;
            }
        }
        base.OnParentChanged(oldParent, newParent);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Done();
        }
        base.Dispose(disposing);
    }

    private void locText_LocalizeString(object sender, TzLocalizeEventArgs args)
    {
        this.Text = args.Text;
        this.ToolTipText = args.ToolTipText;
    }

	#endregion
}

/// <summary>
/// Status label that, once localized, displays "label : value", for example label "Port" and Value
/// "COM3" give "Port : COM3".
/// </summary>
public class TzToolStripStatusItem : TzToolStripStatusLabel
{
    private string field = string.Empty;
    private string value = string.Empty;

    public TzToolStripStatusItem() : base()
    {
    }

    public TzToolStripStatusItem(string text) : base(text)
    {
    }

    public string Value
    {
        get
        {
            return value;
        }
        set
        {
            // Assigning an equal value does nothing and raises no text change.
            if (value != this.value)
            {
                this.value = value;
                // Mono misst und zeichnet das Textfeld der Basisklasse: den ganzen Text dort ablegen
                base.Text = Text;
                OnTextChanged(EventArgs.Empty);
            }
        }
    }

    public override string Text
    {
        get
        {
            if (locText == null)
            {
                return base.Text;
            }
            // Without a bound localization object the plain base text is returned and Value is not
            // shown.
            return locText.Text + " : " + Value;
        }
        set
        {
            if (locText == null)
            {
                base.Text = value;
            }
            else
            {
                // While bound, a Text assignment only changes the label part kept in locText.
                // base.Text is then rebuilt from the combined getter.
                locText.Text = value;
                base.Text = Text;
                OnTextChanged(EventArgs.Empty);
            }
        }
    }
}

/// <summary>
/// Toolbar button with localized text, an optional balloon tooltip of its own and visibility driven
/// by access rights.
/// </summary>
public class TzToolStripButton : ToolStripButton, ILocItem, ITzAccessItem
{
	#region other

    /// <summary>
    /// Area 0 unless set by a constructor. TzAccessArea.Area means the item is never hidden by
    /// access checks.
    /// </summary>
    private TzAccessArea accessArea = 0;
	public bool replaceText = false;
    
    #endregion

    #region Tooltip

    /// <summary>
    /// Non-null exactly while UseSelfToolTip is true. The setter creates it on demand and disposes
    /// it when switched off.
    /// </summary>
    private ToolTip toolTip;

    public bool UseSelfToolTip
    {
        get
        {
            return toolTip != null;
        }
        set
        {
            if (value)
            {
                if (toolTip == null)
                {
                    toolTip = new ToolTip();
                    toolTip.UseFading = true;
                    toolTip.UseAnimation = true;
                    toolTip.IsBalloon = true;
                    toolTip.ShowAlways = true;
                    // Shown after 1000 ms of hover, hidden after 5000 ms, and 500 ms between
                    // reshows.
                    toolTip.AutoPopDelay = 5000;
                    toolTip.InitialDelay = 1000;
                    toolTip.ReshowDelay = 500;
                }
            }
            else
            {
                if (toolTip != null)
                {
                    toolTip.Dispose();
                    toolTip = null;
                }
            }
        }
    }

    #endregion

    #region Localization

    private TzLocalizationString locText;

    private int textID = -1;
    public int TextID
    {
        get
        {
            return textID;
        }
        set
        {
            textID = value;
            if (locText == null)
            {
                this.Text = TzLocalization.CreateText(textID, this.Text);
            }
            else
            {
                locText.LocalizationID = value;
            }
        }
    }
	#endregion

	#region Constructor

    public TzToolStripButton() : base()
    {
        Init();
    }

    public TzToolStripButton(string text) : base(text)
    {
        Init();
    }

    public TzToolStripButton(string text, TzAccessArea area) : base(text)
    {
        this.accessArea = area;
        Init();
    }

    public TzToolStripButton(string text, EventHandler onClick) : base(text, null, onClick)
    {
        Init();
    }


    private void Init()
    {
        // At construction toolTip is still null, so this keeps the default strip tooltip.
        // UpdateAccess then sets the initial Visible from Accessed.
        UseSelfToolTip = false;

        UpdateAccess();
    }

    private void Done()
    {
        this.Events.Dispose();
    }

	#endregion

	#region

    protected override void OnMouseHover(EventArgs e)
    {

        if (UseSelfToolTip)
        {
            // Places the balloon 20 pixels above the cursor, converting screen coordinates into
            // the parent strip's client coordinates.
            Point tooltipPoint = new Point(Control.MousePosition.X, Control.MousePosition.Y - 20);
            tooltipPoint = Parent.PointToClient(tooltipPoint);

            // The base hover handling is skipped in this branch.
            toolTip.Show(ToolTipText, Parent, tooltipPoint);
        }
        else
        {
            base.OnMouseHover(e);
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        if (UseSelfToolTip)
        {
            toolTip.Hide(Parent);
        }
        base.OnMouseLeave(e);
    }
    #endregion

    #region Events

    protected override void OnTextChanged (EventArgs e)
    {
		if(replaceText && this.Text.Contains("&"))
		{
			this.Text = this.Text.Replace("&", "");
		}
        base.OnTextChanged (e);
    }
	
    protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
    {
        if (oldParent == null)
        {
            locText = new TzLocalizationString(textID, this.Text, null);
            locText.LocalizeString += new TzLocalizeStringEventHandler(locText_LocalizeString);
            this.Text = locText.Text;

            // Subscribed only when attaching from no parent, and removed only inside the locText
            // cleanup below.
            TzAccessManager.Instance.AccessUpdated += AccessManager_AccessUpdated;
        }
        if (newParent == null)
        {
            if (locText != null)
            {
                locText.LocalizeString -= new TzLocalizeStringEventHandler(locText_LocalizeString);
                locText.Dispose();
                locText = null;
                TzAccessManager.Instance.AccessUpdated -= AccessManager_AccessUpdated;
            }
        }

        // Access is re-applied on every parent change, including a detach.
        UpdateAccess();
        base.OnParentChanged(oldParent, newParent);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Done();
        }
        base.Dispose(disposing);
    }

    private void locText_LocalizeString(object sender, TzLocalizeEventArgs args)
    {
        this.Text = args.Text;
        this.ToolTipText = args.ToolTipText;
    }

    #endregion

    #region Access

    /// <summary>
    /// Items in TzAccessArea.Area keep whatever visibility they were given. Every other item is
    /// shown exactly when TzAccessManager grants access.
    /// </summary>
    private void UpdateAccess()
    {
        if (accessArea == TzAccessArea.Area)
        {
            return;
        }
        this.Visible = Accessed;
    }

    private void AccessManager_AccessUpdated()
    {
        // AccessUpdated can be raised on another thread. BeginInvoke queues UpdateAccess on the
        // strip's UI thread.
        if (this.Parent != null && this.Parent.InvokeRequired)
        {
            // ohne zu warten: ein Login auf einem anderen Thread blieb stehen, wenn der Thread der Leiste keine Nachrichten mehr abholt
            this.Parent.BeginInvoke(new NullEventHandler(UpdateAccess));
        }
        else
        {
            UpdateAccess();
        }
    }

    /// <summary>
    /// Exposes the item's single access area as an array.
    /// </summary>
    public Enum[] ItemEnums
    {
        get
        {
            return new Enum[] { accessArea };
        }
    }

    public bool Accessed
    {
        get
        {
            if (accessArea == TzAccessArea.Area)
            {
                return true;
            }
            else
            {
                return TzAccessManager.Accessed(this);
            }
        }
    }

    #endregion
}

/// <summary>
/// Drop-down button whose visibility follows access rights unless CanVisible is false.
/// SetVisibleCore rejects outside visibility changes that disagree with Accessed.
/// </summary>
public class TzToolStripDropDownButton : ToolStripDropDownButton, ITzAccessItem
{
	#region Access

    /// <summary>
    /// When false, access checks stop controlling visibility. UpdateAccess returns early and
    /// SetVisibleCore passes every request through.
    /// </summary>
    private bool _canVisible = true;
    public bool CanVisible
    {
        get
        {
            return _canVisible;
        }
        set
        {
            _canVisible = value;
            // _canVisible is already updated, so with false this hide passes straight through
            // SetVisibleCore.
            Visible = value;
        }
    }
	#endregion

	#region Localization

    private int textID = -1;
    protected TzLocalizationString locText;

    public int TextID
    {
        get
        {
            return textID;
        }
        set
        {
            textID = value;
            if (locText == null)
            {
                this.Text = TzLocalization.CreateText(textID, this.Text);
            }
            else
            {
                locText.LocalizationID = value;
            }
        }
    }
	#endregion

	#region Constructor

    public TzToolStripDropDownButton() : base()
    {
        Init();
    }

	/// <summary>
	/// accessArea is declared further down, and its initializer runs before this body.
	/// </summary>
	public TzToolStripDropDownButton(TzAccessArea area) : base()
	{
		this.accessArea = area;
		Init();
	}

	public TzToolStripDropDownButton(string text) : base(text)
	{
		Init();
	}

	public TzToolStripDropDownButton(string text, TzAccessArea area) : base(text)
	{
		this.accessArea = area;
		Init();
	}

	public TzToolStripDropDownButton(string text, EventHandler onClick) : base(text, null, onClick)
	{
		Init();
	}

	private void Init()
	{
	}

	private void Done()
	{
		this.Events.Dispose();
	}

	#endregion

	#region Events

	private void UpdateAccess()
	{
		if (accessArea == TzAccessArea.Area || !CanVisible) 
		{
			return;
		}
		// Setting isGenerated lets SetVisibleCore apply the access result without its own filter.
		isGenerated = true;
		this.Visible = Accessed;
		isGenerated = false;		
	}

	private void AccessManager_AccessUpdated()
	{
		if (this.Parent != null && this.Parent.InvokeRequired)
		{
			this.Parent.BeginInvoke(new NullEventHandler(UpdateAccess)); // ohne zu warten (siehe TzToolStripButton)
		}
		else
		{
			UpdateAccess();
		}
	}

	protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
	{
		if (oldParent == null)
		{
			locText = new TzLocalizationString(textID, this.Text, null);
			locText.LocalizeString += new TzLocalizeStringEventHandler(locText_LocalizeString);
			this.Text = locText.Text;
			TzAccessManager.Instance.AccessUpdated += AccessManager_AccessUpdated;
		}
		if (newParent == null)
		{
			if (locText != null)
			{
				locText.LocalizeString -= new TzLocalizeStringEventHandler(locText_LocalizeString);
				locText.Dispose();
				locText = null;
			}
			// Unlike TzToolStripButton, this unsubscribes on every detach, whether or not locText
			// exists.
			TzAccessManager.Instance.AccessUpdated -= AccessManager_AccessUpdated;
		}
		UpdateAccess();
		base.OnParentChanged(oldParent, newParent);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			Done();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// True only inside UpdateAccess, marking visibility changes that come from the access check.
	/// </summary>
	private bool isGenerated;
	protected override void SetVisibleCore(bool visible)
	{
		if (accessArea == TzAccessArea.Area || !CanVisible)
		{
			base.SetVisibleCore(visible);
			return;
		}
		if (isGenerated)
		{
			base.SetVisibleCore(visible);
			return;
		}
		// Accepts a request only when it matches Accessed. If Accessed is false, a request to show
		// is ignored and the item stays hidden. If Accessed is true, a request to hide is ignored
		// too, so only CanVisible = false can hide an accessible item.
		if (Accessed & visible == true || Accessed == false & visible == false)
		{
			base.SetVisibleCore(visible);
		}
	}

	private void locText_LocalizeString(object sender, TzLocalizeEventArgs args)
	{
		this.Text = args.Text;
		this.ToolTipText = args.ToolTipText;
	}

	#endregion

	#region Access


	private TzAccessArea accessArea = 0;

	public Enum[] ItemEnums
	{
		get
		{
			return new Enum[] { accessArea };
		}
	}

	public bool Accessed
	{
		get
		{
			if (accessArea == TzAccessArea.Area)
			{
				return true;
			}
			else
			{
				return TzAccessManager.Accessed(this);
			}
		}
	}
	#endregion
}
