/*
 * A ComboBox that stays subscribed to the global localization events until it is disposed.
 * UpdateItems rebuilds the item list while SelectedIndexChanged is held back. After every window
 * message, WndProc clears any text-selection highlight while the box is unfocused, is not a
 * DropDownList, and isHighlightFix is set. Two TzEventLocker objects gate this work: lockItems
 * holds back selection notifications, and lockTask keeps the highlight fix from running again
 * while it is changing the selection.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PelriDor
{
    /// <summary>
    /// Summary description for zComboBox.
    /// </summary>
    public class TzComboBox : ComboBox
    {
        /// <summary>
        /// Set by DoneControl so that WndProc stops touching the control once it has been
        /// unsubscribed.
        /// </summary>
        private bool isDisposed = false;

		/// <summary>
		/// If the localizable property is true then
		/// EndLocalization event call RefreshItems method
		/// </summary>
		public bool IsLocalizableItems
		{
			get { return isLocalizableItems; }
			set { isLocalizableItems = value; }
		}
		/// <summary>
		/// When false, the EndLocalization handler does nothing and item texts are not refreshed.
		/// </summary>
		private bool isLocalizableItems = true;

		/// <summary>
		/// Locked during UpdateItems; while it is locked, OnSelectedIndexChanged does not pass the
		/// change on.
		/// </summary>
		private IxtaVik.TzEventLocker lockItems = new IxtaVik.TzEventLocker(true, null);
        /// <summary>
        /// Locked around the highlight fix in WndProc, so messages caused by changing the selection
        /// do not run the fix again.
        /// </summary>
        private IxtaVik.TzEventLocker lockTask = new IxtaVik.TzEventLocker(true, null);

        /// <summary>
        /// Protected so that derived classes can turn off the highlight handling in WndProc.
        /// </summary>
        protected bool isHighlightFix = true;

        public TzComboBox()
            : base()
        {
            InitControl();
        }

        private void InitControl()
        {
            // Static events keep a reference to this instance until DoneControl removes the
            // handlers, which happens only in Dispose(true).
            IxtaVik.TzLocalization.BeginLocalization += TzLocalization_BeginLocalization;
            IxtaVik.TzLocalization.EndLocalization += TzLocalization_EndLocalization;
        }

        private void DoneControl()
        {
            // End Localization
            IxtaVik.TzLocalization.BeginLocalization -= TzLocalization_BeginLocalization;
            IxtaVik.TzLocalization.EndLocalization -= TzLocalization_EndLocalization;
            isDisposed = true;

		}
		/// <summary>
		/// Items are copied to a list, cleared and re-added so that each one is shown again with
		/// its current text, and then the old index is restored; e.g. index 2 of 5 comes back as 2.
		/// The index passes through -1 and back, but lockItems keeps subscribers from hearing
		/// either change.
		/// </summary>
		public void UpdateItems() {
            lockItems.Lock();
			int tmpIndex = SelectedIndex;
            ArrayList items = new ArrayList(Items.Count);
			foreach (var item in Items) {
                items.Add(item);
			}
			Items.Clear();
			foreach (var item in items) {
				Items.Add(item);
			}
			SelectedIndex = tmpIndex;
            lockItems.Unlock();
        }

        protected override void WndProc(ref Message m)
        {
            // The base handling runs first, so the fix acts on the state after the message has
            // been processed.
            base.WndProc(ref m);

            // If combo box created, then update trace if it's need 
            if (IsHandleCreated && isHighlightFix && !Focused && !isDisposed)
            {
                // Any exception from the selection properties is swallowed, and lockTask is
                // released in finally.
                if (lockTask.Unlocked)
                {
                    try
                    {
                        lockTask.Lock();

                        // DropDown style - highlight is forbidden
                        if (DropDownStyle != ComboBoxStyle.DropDownList)
                        {
                            // Fix for the ComboBox selection highlight issue
                            if (SelectionLength > 0)
                            {
                                // Only a highlight on an unfocused box is cleared; a focused box
                                // keeps its selection for editing.
                                SelectionLength = 0;
                                SelectionStart = 0;
                            }
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        lockTask.Unlock();
                    }
                }
            }
        }

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
		}

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Changes are passed to the base class, and so to subscribers, only while no
            // UpdateItems rebuild is running.
            if (lockItems.Unlocked)
            {
                base.OnSelectedIndexChanged(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DoneControl();
            }

            base.Dispose(disposing);

		}

        private void TzLocalization_BeginLocalization(object sender, EventArgs e)
        {
        }

        // Loacalization changed
        private void TzLocalization_EndLocalization(object sender, EventArgs e)
        {
			if (IsLocalizableItems)
			{
				// Localization may end on another thread, so RefreshItems is run through Invoke,
				// which waits on the thread that owns the handle.
				if (InvokeRequired)
				{
					Invoke(new IxtaVik.NullEventHandler(RefreshItems));
				}
				else
				{
					RefreshItems();
				}
			}
        }
    }
}
