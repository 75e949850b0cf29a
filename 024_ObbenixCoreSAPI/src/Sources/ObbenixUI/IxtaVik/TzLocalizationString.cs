using System;
using System.ComponentModel;
using System.Drawing;

namespace IxtaVik
{
    /// <summary>
    /// Localization class for all text objects.
    /// </summary>
    public class TzLocalizationString : ITzLocalization, IDisposable
    {
        /// <summary>
        /// Class descrabes localizable part of screen
        /// </summary>
        private Rectangle m_localizationBounds = Rectangle.Empty;
        protected string m_text = String.Empty;
        private String m_toolTipText = String.Empty;

        /// <summary>
        /// Localization chain Links
        /// </summary>
        private ITzLocalization m_linkPrev;
        private ITzLocalization m_linkNext;

        private readonly object _syncRoot = new Object();

        private Int32 m_localizationID;

        private Boolean isBinded;

        private ISynchronizeInvoke context;

        public object Tag;

        /// <summary>
        /// Localized string updated
        /// </summary>
        public event TzLocalizeStringEventHandler   LocalizeString;

        /// <summary>
        /// Request to update localization bounds area.
        /// Triggered only if Text was changed or bounds were cleared
        /// </summary>
        public event TzLocalizeStringEventHandler UpdateBoundsRequired;

        /// <summary>
        /// Event invoked when Localization Text has changed
        /// </summary>
        public event EventHandler TextChanged;



        #region Constructors

        public TzLocalizationString(string text)
        {
            this.Text           = text;
            this.Init();
        }

        public TzLocalizationString(Int32 id, String text, ISynchronizeInvoke context = null)
        {
            this.m_localizationID   = id;
            this.Text               = text;
            this.context            = context;
            this.Init();
        }

        private void Init()
        {
            this.Bind();
        }

        #endregion Constructors

        private void Done()
        {
            Unbind();
        }

        #region Event invocation

        /// <summary>
        ///  call onLocalizeString handler dependig if source control object is requiring invoke
        /// </summary>
        /// <param name="args"></param>
        private void OnLocalizeString(object sender, TzLocalizeEventArgs args)
        {
            if (LocalizeString != null) { LocalizeString(sender, args); }
        }

        /// <summary>
        /// Invoke text changed event
        /// </summary>
        /// <param name="args"></param>
        protected void OnTextChanged(EventArgs args)
        {
            if (TextChanged != null) { TextChanged(this, args); }
        }

        /// <summary>
        /// Invoke update bounds event
        /// </summary>
        /// <param name="args"></param>
        private void OnUpdateBoundsRequired(TzLocalizeEventArgs args)
        {
            // Update bounds request
            if (args == null)
            {
                args = new TzLocalizeEventArgs(Text, ToolTipText);
                args.Bounds = m_localizationBounds;
            }

            if (UpdateBoundsRequired != null) 
            { 
                UpdateBoundsRequired(this, args); 
            }

            m_localizationBounds = args.Bounds;
        }

        #endregion Event invocation


        #region ITzLocalization interface

        /// <summary>
        /// Linked list to previously bound localizable object.
        /// </summary>
        public ITzLocalization LinkPrev
        {
            get { return m_linkPrev; }
            set { m_linkPrev = value; }
        }

        /// <summary>
        /// Linked list to nest bound localizable object.
        /// </summary>
        public ITzLocalization LinkNext
        {
            get { return m_linkNext; }
            set { m_linkNext = value; }
        }

        /// <summary>
        /// Read or set localization ID uniquely identifying localizable string.
        /// </summary>
        public Int32 LocalizationID
        {
            get { return m_localizationID; }
            set { 
                Unbind();
                this.m_localizationID = value;
                Bind();
            }
        }

        /// <summary>
        /// Read or set current text of the object.
        /// </summary>
        public virtual String Text
        {
            get { return m_text; }
            set 
            { 
                this.m_text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Read or set current ToolTip text of the object.
        /// </summary>
        public String ToolTipText
        {
            get
            {
                return m_toolTipText;
            }
            set { this.m_toolTipText = value; }
        }

        /// <summary>
        /// Read local area Bounds of the localizatable object.
        /// Localization Manager using this info to start mouse hover timer when it is 
        /// inside this area
        /// </summary>
        public Rectangle LocalizationBounds
        {
            get 
            {
                // Try to update bounds
                OnUpdateBoundsRequired(null);
                return m_localizationBounds;
            }
        }

        /// <summary>
        /// Process request to localize specific object.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="ToolTipText"></param>
        public void Localize(String Text, String ToolTipText)
        {
            if (!isBinded) { return; }

            this.Text           = Text;
            this.ToolTipText    = ToolTipText;

			// Client Invoke
            TzLocalizeStringEventHandler handler = new TzLocalizeStringEventHandler(OnLocalizeString);
            try
            {
                if(context?.InvokeRequired == true)
                {
                    try
                    {
                        context.Invoke(handler, new object[] { this, new TzLocalizeEventArgs(Text, ToolTipText) });
                    }
                    catch (ObjectDisposedException)
                    {
                        Dispose();
                    }
                    return;
                }

                handler.Invoke(this, new TzLocalizeEventArgs(Text, ToolTipText));
            }
            catch(Exception err)
            {
                TzTypesSettings.LogException("TzLocalizationString.Localize", err);
            }
        }

        /// <summary>
        /// Subscribe control to a registered localization service
        /// </summary>
        public void Bind()
        {
            if (isBinded) { return; }

            if(TzLocalization.Register(this, out isBinded))
            {
                this.isBinded = true;
            }
        }

        /// <summary>
        /// Unsubscribe control from localization service
        /// </summary>
        public void Unbind() 
        {
            if (!isBinded) { return; }

            TzLocalization.Unregister(this, out isBinded);
        }

        #endregion ITzLocalization interface


        #region IDisposable interface

        /// <summary>
        /// Return current text of localized string object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Disposing localization string object.
        /// </summary>
        private void Dispose(Boolean disposable)
        {
            if (disposable)
            {
                Done();
            }
        }

        /// <summary>
        /// Disposing localization string object.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        #endregion IDisposable interface

    }


    /// <summary>
    /// Event arguments for TzLocalizeStringEventHandler event.
    /// This event enables to request current localized bounds of object when mouse hover service Localizationr request is raised.
    /// </summary>
    public class TzLocalizeEventArgs : EventArgs
    {
        public readonly String Text;
        public readonly String ToolTipText;

        private Rectangle m_bounds;

        public Rectangle Bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        public TzLocalizeEventArgs(String Text, String ToolTipText)
        {
            this.Text        = Text;
            this.ToolTipText = ToolTipText;
        }
    }
}
