/*
 * Defines a navigation-pane button that paints itself in either a large style (image plus text) or
 * a small style (centered image only), holds child pane items, and offers them as a context menu
 * of links. Layout, state and image setters call Invalidate, which asks the owning pane to repaint
 * just this button's rectangle; the caller then supplies a Graphics to Draw. Whether the button is
 * reachable depends on its license group and access area, checked again whenever the access
 * manager raises AccessUpdated. Constructors must assign actionEnum before InitControl, because
 * InitControl reads it to pick the name and localized text. Dispose releases the menu, the
 * localization string, the images and the access subscription.
 */
namespace PelriDor {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using IxtaVik;

    [TzCustomConfigClass]
    [TypeConverter(typeof(UINavigationBarButtonConverter))]
    public class UINavigationBarButton : IDisposable, ITzAccessItem, ISpeedLink {
        /// <summary>
        /// Owning pane. Invalidate, Go, ParentLink and the Visible setter all reach the pane
        /// through this field, and Go and ParentLink need it to be non-null.
        /// </summary>
        UINavigationPane m_Parent;

        int m_Top;
        int m_Left;

        int m_Width = 50;
        int m_Height = 20;

        UINavigationBarButtonState m_State;

        Image m_ImageLarge;
        Image m_ImageSmall;

        bool m_Selected;
        bool m_Focused;

        bool m_Visible = true;
        bool m_Hidden;
        /// <summary>
        /// -1 until something assigns an order; this class only stores the value.
        /// </summary>
        int m_OrderIndex = -1;

        string m_Name;
        TzLocalizationString m_Text;

        UINavigationBarButtonItems m_Items;
        TzContextMenuStrip m_ContextMenu;

        TzLicenseGroupType licenseGroupType;
        TzGroupAccessArea groupAccessArea;

        /// <summary>
        /// Set by every Dispose path, including the finalizer. Draw checks it so a disposed button
        /// paints nothing.
        /// </summary>
        bool disposed = false;

        public UINavigationBarButton() {
            InitControl();
        }

        public UINavigationBarButton(string text) {
            InitControl();
            m_Text.Text = text;
        }

        /// <summary>
        /// actionEnum is set first so that InitControl can take the name and localized text from
        /// it.
        /// </summary>
        public UINavigationBarButton(Enum actionEnum, Image large, Image small) {
            this.actionEnum = actionEnum;
            m_ImageLarge = large;
            m_ImageSmall = small;
            InitControl();
        }
        public UINavigationBarButton(Enum actionEnum,
                              Image large, Image small,
                              TzLicenseGroupType licenseGroupType,
                              TzGroupAccessArea groupAccessArea) {
            this.actionEnum = actionEnum;
            this.licenseGroupType = licenseGroupType;
            this.groupAccessArea = groupAccessArea;
            m_ImageLarge = large;
            m_ImageSmall = small;
            InitControl();
        }

        /// <summary>
        /// The finalizer passes false, so DoneControl does not run and the event handlers stay
        /// attached; only an explicit Dispose detaches them.
        /// </summary>
        ~UINavigationBarButton() {
            Dispose(false);
        }

        public string Name {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public UINavigationPane Parent {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        public bool Focused {
            get { return m_Focused; }
            set {
                if (m_Focused != value) {
                    m_Focused = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A change repaints the button because the gradient colors depend on Selected.
        /// </summary>
        public bool Selected {
            get { return m_Selected; }
            set {
                if (m_Selected != value) {
                    m_Selected = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Built from the fields on each call, so it always reflects the current Location and Size.
        /// </summary>
        public Rectangle Rect {
            get { return new Rectangle(m_Left, m_Top, m_Width, m_Height); }
        }

        public Size Size {
            get { return new Size(m_Width, m_Height); }

            // Only the area at the new size is invalidated.
            set {
                m_Width = value.Width;
                m_Height = value.Height;
                Invalidate();
            }
        }

        public Point Location {
            get { return new Point(m_Left, m_Top); }
            // Only the area at the new position is invalidated.
            set {
                m_Left = value.X;
                m_Top = value.Y;
                Invalidate();
            }
        }

        public int Width {
            get { return m_Width; }
            set {
                m_Width = value;
                Invalidate();
            }
        }
        public int Height {
            get { return m_Height; }
            set {
                m_Height = value;
                Invalidate();
            }
        }

        [TzConfigItem]
        public UINavigationBarButtonState State {
            get { return m_State; }
            set {
                m_State = value;
                Invalidate();
            }
        }

        public string Text {
            get { return m_Text.Text; }
            set {
                m_Text.Text = value;
                Invalidate();
            }
        }

        public int TextID {
            get { return m_Text.LocalizationID; }
            set {
                m_Text.LocalizationID = value;
                Invalidate();
            }
        }

        public string Tooltip {
            get { return m_Text.ToolTipText; }
            set { m_Text.ToolTipText = value; }
        }

        public Image ImageLarge {
            get { return m_ImageLarge; }
            set {
                m_ImageLarge = value;
                Invalidate();
            }
        }
        public Image ImageSmall {
            get { return m_ImageSmall; }
            set {
                m_ImageSmall = value;
                Invalidate();
            }
        }
        public bool AllowUpdate {
            // Repainting needs a parent that allows updates and a non-empty area, so a button with
            // zero width or height never invalidates.
            get { return m_Parent != null && m_Parent.AllowUpdate && Height > 0 && Width > 0 && m_Parent.AllowUpdate; }
        }

        public bool Visible {
            // The getter also requires Accessed, so a button the current user cannot reach reads
            // as invisible even when m_Visible is true.
            get { return m_Visible && Accessed; }
            set {
                // Any change to visibility while the button is selected clears the pane's
                // selection, so the pane never keeps a button it has just hidden or re-shown as
                // selected.
                if (m_Visible != value) {
                    m_Visible = value;
                    if (m_Parent != null && Selected) {
                        m_Parent.SelectedButton = null;
                    }
                }
            }
        }

        [TzConfigItem]
        public bool Hidden {
            get { return m_Hidden; }
            set {
                m_Hidden = value;
            }
        }
        public int OrderIndex {
            get { return m_OrderIndex; }
            set { m_OrderIndex = value; }
        }
        public UINavigationBarButtonItems Items {
            get { return m_Items; }
        }

        public void Invalidate() {
            if (AllowUpdate) {
                // Invalidates only this button's rectangle in pane coordinates rather than the
                // whole pane.
                m_Parent.Invalidate(new Rectangle(Location, Size));
            }
        }

        public void Draw(Graphics g) {
            if (!disposed) {
                // States other than Large and Small draw nothing.
                switch (State) {
                    case UINavigationBarButtonState.Large: DrawLargeButton(g); break;
                    case UINavigationBarButtonState.Small: DrawSmallButton(g); break;
                }
            }
        }

        public void ShowMenu(Point p) {
            // The menu is rebuilt on every call, so it shows the current items and their current
            // access.
            m_ContextMenu.Items.Clear();

            foreach (ISpeedLink link in Links) {
                // Links that are not access items are always shown. Only top-level links are
                // filtered here; AddLink adds nested links without this check.
                if (!(link is ITzAccessItem) || (link as ITzAccessItem).Accessed)
                    AddLink(link, m_ContextMenu.Items);
            }

            m_ContextMenu.Show(p);
        }
        public void HideMenu() {
            m_ContextMenu.Hide();
        }
        private void InitControl() {
            // A default name that is replaced below when an action enum is present.
            Name = "UINavigationBarButton";
            m_Items = new UINavigationBarButtonItems(this);
            m_ContextMenu = new TzContextMenuStrip();
            m_ContextMenu.Name = "ContextMenu";
            // The localization string raises LocalizeString when it supplies new text and
            // UpdateBoundsRequired when it needs the button's screen bounds; both handlers are
            // detached in DoneControl.
            m_Text = new TzLocalizationString("UIButton");

            m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
            m_Text.UpdateBoundsRequired += new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);

            // With an action enum, the enum name becomes the fallback name and text. A
            // localization attribute on the enum value then overrides the text and adds a tooltip
            // and ID.
            if ((actionEnum) != null) {
                Name = actionEnum.ToString();
                m_Text.Text = Name;
                TzLocalizationAttribute locAttr = TzAttributProvider.GetLocalizationAttribute(actionEnum);
                if (locAttr != null) {
                    m_Text.Text = locAttr.Text;
                    m_Text.ToolTipText = locAttr.ToolTip;
                    m_Text.LocalizationID = locAttr.LocalizationID;
                }
            }

            // The subscription is made only if the access manager exists when the button is built.
            // The handler keeps the button reachable from that instance until Dispose removes it.
            if (TzAccessManager.Instance != null)
                TzAccessManager.Instance.AccessUpdated += new NullEventHandler(AccessManager_AccessUpdated);
        }
        void DoneControl() {
            if (m_ContextMenu != null) {
                m_ContextMenu.Dispose();
                m_ContextMenu = null;
            }

            if (m_Text != null) {
                // Removing a new delegate instance works because delegates to the same target and
                // method compare equal.
                m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
                m_Text.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
                m_Text.Dispose();
                m_Text = null;
            }

            if (TzAccessManager.Instance != null)
                TzAccessManager.Instance.AccessUpdated -= new NullEventHandler(AccessManager_AccessUpdated);

            // The images handed to the constructors or setters are disposed here, so the button
            // owns them and they should not be shared with other live objects.
            if (m_ImageSmall != null) {
                m_ImageSmall.Dispose();
                m_ImageSmall = null;
            }
            if (m_ImageLarge != null) {
                m_ImageLarge.Dispose();
                m_ImageLarge = null;
            }

            m_Parent = null;
        }
        private void DrawSmallButton(Graphics g) {
            LinearGradientBrush brush;

            // Gradient colors are chosen by priority: selected first, then focused, then the
            // normal colors.
            if (Selected) {
                brush = new LinearGradientBrush(Rect,
                     SchemaManager.Current.NavigationButtonSelectedColorOne,
                     SchemaManager.Current.NavigationButtonSelectedColorTwo, LinearGradientMode.Vertical);
            } else if (Focused) {
                brush = new LinearGradientBrush(Rect,
                    SchemaManager.Current.NavigationButtonGotColorOne,
                    SchemaManager.Current.NavigationButtonGotColorTwo, LinearGradientMode.Vertical);
            } else {
                brush = new LinearGradientBrush(Rect,
                    SchemaManager.Current.NavigationButtonLostColorOne,
                    SchemaManager.Current.NavigationButtonLostColorTwo, LinearGradientMode.Vertical);
            }
            // Filling starts one pixel lower and is one pixel shorter, so the top row of the
            // rectangle is left unpainted.
            g.FillRectangle(brush, m_Left, m_Top + 1, Width, Height - 1);
            // Centers the image: with a width of 50 and a 16-pixel image, x = left + 25 - 8 = left
            // + 17. Without an image, x and y are unused.
            int x = (m_ImageSmall != null) ? m_Left + Width / 2 - m_ImageSmall.Width / 2 : m_Left;
            int y = (m_ImageSmall != null) ? m_Top + Height / 2 - m_ImageSmall.Height / 2 : m_Top;
            if (m_ImageSmall != null)
                g.DrawImage(m_ImageSmall, x, y);
            brush.Dispose();
        }
        private void DrawLargeButton(Graphics g) {
            int ImageLeft = 0;
            int ImageTop = 0;
            LinearGradientBrush brush;

            if (Selected) {
                brush = new LinearGradientBrush(Rect,
                    SchemaManager.Current.NavigationButtonSelectedColorOne,
                    SchemaManager.Current.NavigationButtonSelectedColorTwo,
                    LinearGradientMode.Vertical);
            }
            else {
                if (Focused && !Selected) {
                    brush = new LinearGradientBrush(Rect,
                        SchemaManager.Current.NavigationButtonGotColorOne,
                        SchemaManager.Current.NavigationButtonGotColorTwo,
                        LinearGradientMode.Vertical);
                } else {
                    brush = new LinearGradientBrush(Rect,
                        SchemaManager.Current.NavigationButtonLostColorOne,
                        SchemaManager.Current.NavigationButtonLostColorTwo,
                        LinearGradientMode.Vertical);
                }
            }

            SolidBrush textBrush = new SolidBrush(Color.Black);
            // After the fill, a border-colored line is drawn along the top edge, spanning Width
            // pixels (from left to left + Width - 1).
            g.FillRectangle(brush, m_Left, m_Top, this.Width, this.Height);
            g.DrawLine(
                SchemaManager.Current.BorderColor.Pen,
                m_Left,
                m_Top,
                m_Left + this.Width - 1,
                m_Top);

            // image
            if (m_ImageLarge != null) {
                // The image sits 4 pixels from the left edge and is centered vertically: with
                // Height 32 and a 24-pixel image, top = m_Top + 16 - 12 = m_Top + 4.
                ImageLeft = m_Left + 4;
                ImageTop = m_Top + this.Height / 2 - m_ImageLarge.Height / 2;
                g.DrawImage(m_ImageLarge, ImageLeft, ImageTop);
            }

            // text
            int X = (m_ImageLarge != null) ? m_Left + ImageLeft * 2 + m_ImageLarge.Height : m_Left + 16;
            // The locals Width and Height hide the properties, which is why the surrounding lines
            // use this.Width and this.Height. The text box spans from X to the button's width.
            int Width = this.Width - X;
            int Y = m_Top;
            int Height = this.Height;

            RectangleF textR = new RectangleF(X, Y, Width, Height);

            // Text is drawn on one line, vertically centered and cut off with an ellipsis when it
            // does not fit.
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;

            g.DrawString(Text,
                SchemaManager.Current.NavigationButtonTextFont,
                textBrush,
                textR,
                format);

            format.Dispose();
            textBrush.Dispose();
            brush.Dispose();
        }
        /// <summary>
        /// Each menu item carries its link in Tag for menuItem_Click. Sub-links are added
        /// recursively as drop-down items, to any depth.
        /// </summary>
        private void AddLink(ISpeedLink link, ToolStripItemCollection items) {
            TzMenuItem menuItem = new TzMenuItem(link.Text, new EventHandler(menuItem_Click));

            menuItem.Tag = link;
            items.Add(menuItem);

            if (link.Links.Count > 0) {
                foreach (ISpeedLink subLink in link.Links)
                    AddLink(subLink, menuItem.DropDownItems);
            }
        }
        private void Dispose(bool disposing) {
            // DoneControl runs at most once and only on an explicit Dispose. disposed is set
            // either way.
            if (!disposed) {
                if (disposing)
                    DoneControl();
            }
            disposed = true;
        }

        private void menuItem_Click(object sender, EventArgs args) {
            // The menu is hidden before the link runs, so it does not stay open while the link
            // acts.
            m_ContextMenu.Hide();
            ((sender as TzMenuItem).Tag as ISpeedLink).Go();
        }

        private void Text_LocalizeString(object sender, TzLocalizeEventArgs args) {
            // Goes through the Text property so that the new localized text also triggers a
            // repaint.
            Text = args.Text;
        }
        private void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args) {
            // Converts the pane-relative location to screen coordinates. Bounds are left unchanged
            // when there is no parent.
            if (Parent != null)
                args.Bounds = new Rectangle(Parent.PointToScreen(Location), Size);
        }

        private void AccessManager_AccessUpdated() {
            // Both branches use Accessed, so visibility follows access. debugOnly buttons are then
            // forced hidden outside debug mode.
            bool visible = Accessed;
            if (licenseGroupType != TzLicenseGroupType.All ||
                groupAccessArea != TzGroupAccessArea.All)
                visible = Accessed;

            if (debugOnly && TzTypesSettings.isDebugMode == false)
                visible = false;
            // Assigning through the property lets a button that loses access give up the pane's
            // selection.
            Visible = visible;

        }
        #region IDisposable Members

        public void Dispose() {
            Dispose(true);
            // Cleanup already ran, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region ITzAccessItem Members
        Enum actionEnum;
        public bool debugOnly;
        /// <summary>
        /// Returns the two access keys, license group and access area, in that order.
        /// </summary>
        public Enum[] ItemEnums {
            get { return new Enum[] { licenseGroupType, groupAccessArea }; }
        }

        public bool Accessed {
            get {
                // A button open to all license groups and all access areas is always accessed
                // without asking the access manager; otherwise the manager decides.
                return (licenseGroupType == TzLicenseGroupType.All &&
                       groupAccessArea == TzGroupAccessArea.All) ||
                       TzAccessManager.Accessed(this);
            }
        }

        public List<ISpeedLink> Links {
            get {
                // A new list is built on each call, so changes to it do not affect Items.
                List<ISpeedLink> links = new List<ISpeedLink>();

                foreach (UIPaneItem item in Items) {
                    links.Add(item);
                }

                return links;
            }
        }

        #endregion

        #region ISpeedLink Members

        string ISpeedLink.Text {
            get { return Text; }
        }

        public Enum ActionEnum {
            get { return actionEnum; }
        }

        public Image Image {
            get { return ImageSmall; }
        }

        public ISpeedLink ParentLink {
            // Returns the pane's own parent, not the pane, and needs m_Parent to be set.
            get { return m_Parent.Parent; }
        }

        public bool Go() {
            // Without access, a warning is shown and nothing is selected.
            if (!Accessed) {
                TzUtils.NoLicenseWarning();
                return false;
            } else {
                Parent.SelectedButton = this;
            }
            // Reports success by reading the selection back after assigning it, so the result
            // reflects whatever the pane kept.
            return Parent.SelectedButton != null;
        }
        #endregion
    }

    public class UINavigationBarButtonItems :
      List<UIPaneItem> {
        public readonly UINavigationBarButton ParentButton;

        public UINavigationBarButtonItems(UINavigationBarButton button) {
            ParentButton = button;
        }
        /// <summary>
        /// Hides List.Add so that every item added this way points back to the owning button. Calls
        /// through a List&lt;UIPaneItem&gt; reference, Insert or AddRange bypass this and leave
        /// ParentButton unset.
        /// </summary>
        public new void Add(UIPaneItem item) {
            item.ParentButton = ParentButton;
            base.Add(item);
        }

        public UIPaneItem this[string name] {
            get { return FindItem(name); }
        }
        /// <summary>
        /// Linear search that returns the first item with a matching name, or null when there is
        /// none. Names are not required to be unique.
        /// </summary>
        private UIPaneItem FindItem(string name) {
            foreach (UIPaneItem item in this) {
                if (item.Name == name) {
                    return item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Lets design-time serialization rebuild a button through its parameterless constructor.
    /// </summary>
    public class UINavigationBarButtonConverter : TypeConverter {

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            // isComplete is false, so the serializer writes `new UINavigationBarButton()` and then
            // sets the remaining properties separately.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UINavigationBarButton).GetConstructor(new Type[] { }), new object[] { }, false);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
