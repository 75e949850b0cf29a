/*
 * A user control holding a NotificationListView, with the latest added entries at the top, and a
 * close button that raises Closed. After notifications are added and on load, it checks the list's
 * scrollbars and moves the close button so it stays clear of a vertical scrollbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaTor.Features.Notifications;
using PelriDor;
using IxtaVik;
using IxtaVik.Features.Notifications;

namespace PelvaTor.Features.Notifications
{
	public class NotificationPanel : UserControl
	{
		private NotificationListView lvMessages;
		private Button btnClose;

		public event EventHandler Closed;

		public NotificationPanel()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lvMessages = new PelvaTor.Features.Notifications.NotificationListView();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvMessages
			// 
			this.lvMessages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMessages.Location = new System.Drawing.Point( 0, 0 );
			this.lvMessages.Name = "lvMessages";
			this.lvMessages.Size = new System.Drawing.Size( 323, 260 );
			this.lvMessages.TabIndex = 1;
			this.lvMessages.AppendMessagesToEnd = false;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point( 299, 1 );
			this.btnClose.MaximumSize = new System.Drawing.Size( 23, 23 );
			this.btnClose.MinimumSize = new System.Drawing.Size( 23, 23 );
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size( 23, 23 );
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "✖";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler( this.btnClose_Click );
			// 
			// NotificationPanel
			// 
			this.Controls.Add( this.btnClose );
			this.Controls.Add( this.lvMessages );
			this.Name = "NotificationPanel";
			this.Size = new System.Drawing.Size( 323, 260 );
			this.ResumeLayout( false );
		}

		public void ClearNotifications()
		{
			lvMessages.Items.Clear();
		}

		private bool _isScrollVisible = false;

		public void AddNotifications( Notification[] notifications )
		{
			lvMessages.AddNotifications( notifications );
			CheckScroll();
			Color c = BackColor;
			BackColor = Color.Goldenrod;
			Invalidate();
			BackColor = c;
			Invalidate();
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			CheckScroll();
		}

		private void CheckScroll()
		{
			ScrollBars sb = this.lvMessages.GetVisibleScrollbars();
			bool scrolling = (sb == ScrollBars.Vertical || sb == ScrollBars.Both);
			if( scrolling != _isScrollVisible )
			{
				_isScrollVisible = scrolling;
				// Shifts only when the state changes, e.g. Left 299 becomes 281 when the bar
				// appears and returns to 299 when it goes.
				btnClose.Left += (_isScrollVisible ? -18 : 18);
			}
		}

		private void btnClose_Click( object sender, EventArgs e )
		{
			Closed?.Invoke( this, EventArgs.Empty );
		}
	}
}
