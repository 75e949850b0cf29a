/*
 * A toolbar button that shows how many notifications NotificationService holds and switches
 * between expanded and collapsed on each click, raising Expanded or Collapsed. When it is added to
 * a tool strip, it builds a NotificationPanel filled with the service's current notifications and
 * subscribes to the service's received and cleared events. When it is removed, or before a
 * rebuild, it unsubscribes and disposes the panel. Service events are marshalled onto the parent
 * strip's thread before they touch the panel or the text. Closing the panel collapses the button
 * and clears the service.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelvaTor.Properties;
using IxtaVik.Features.Notifications;

namespace PelvaTor.Features.Notifications
{
	public class NotificationControl : ToolStripButton
	{
		private IContainer components;

		#region evens

		public event EventHandler Expanded;

		public event EventHandler Collapsed;
		#endregion evens

		#region properties

		public NotificationPanel NotificationPanel { get; private set; }

		private bool _isExpanded;

		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}
			private set
			{
				// Only a real change updates Checked and raises an event, so setting the same
				// value twice raises nothing.
				if (_isExpanded == value)
				{
					return;
				}

				_isExpanded = value;

				if(_isExpanded)
				{
					Checked = true;
					Expanded?.Invoke( this, EventArgs.Empty );
				}
				else
				{
					Checked = false;
					Collapsed?.Invoke( this, EventArgs.Empty );
				}
			}
		}
		#endregion properties

		#region init/done
		public NotificationControl()
		{
			InitializeComponent();
			Text = string.Empty;
			Image = Resources.notification;
			DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
		}

		private void Panel_Closed(object sender,EventArgs e)
		{
			IsExpanded = false;
			NotificationService.Clear();
		}

		private void InitPanel()
		{
			// Drops any earlier panel and its subscriptions first, so re-parenting never leaves
			// two handlers on the service.
			DonePanel();

			NotificationPanel = new NotificationPanel();
			NotificationPanel.AddNotifications( NotificationService.GetNotifications() );
			NotificationPanel.Closed += Panel_Closed;

			NotificationService.NotificationReceived += NotificationService_NotificationReceived;
			NotificationService.NotificationCleared += NotificationService_NotificationCleared;

			var notifications = NotificationService.GetNotifications();
			if( notifications.Length > 0 )
			{
				// Runs the newest notification through the received handler so the count text is
				// set right away.
				NotificationService_NotificationReceived( notifications.Last() );
			}
		}

		private void DonePanel()
		{
			if( NotificationPanel != null )
			{
				NotificationService.NotificationCleared -= NotificationService_NotificationCleared;
				NotificationService.NotificationReceived -= NotificationService_NotificationReceived;
				NotificationPanel.Dispose();
				NotificationPanel = null;
			}
		}

		protected override void OnParentChanged(ToolStrip oldParent,ToolStrip newParent)
		{
			base.OnParentChanged( oldParent,newParent );

			if( newParent != null )
			{
				InitPanel();
			}
			else
			{
				DonePanel();
			}
		}
		#endregion init/done

		protected override void OnClick( EventArgs e )
		{
			base.OnClick(e);
			IsExpanded = !IsExpanded;
		}


		private void HandleNotifications()
		{
			Notification[] l = NotificationService.GetNotifications();
			// Text is the count as a plain number, e.g. three notifications give "3", and it is
			// empty when there are none.
			if( l.Length == 0 ) Text = string.Empty;
			else Text = string.Format( "{0}", l.Length );
		}

		private void OnNotificationReceived( Notification notification )
		{
			if( NotificationPanel != null ) NotificationPanel.AddNotifications( new Notification[] { notification } );
			HandleNotifications();
		}

		private void OnNotificationsCleared()
		{
			NotificationPanel.ClearNotifications();
			HandleNotifications();
		}

		private void NotificationService_NotificationReceived( Notification notification )
		{
			// Parent is the hosting ToolStrip; Invoke blocks until the handler has run on its
			// thread.
			if(Parent.InvokeRequired)
			{
				Parent.Invoke(new Action<Notification>(OnNotificationReceived),new object[] {notification});
			}
			else
			{
				OnNotificationReceived( notification );
			}
		}

		private void NotificationService_NotificationCleared()
		{
			if(Parent.InvokeRequired)
			{
				Parent.Invoke(new System.Action(OnNotificationsCleared));
			}
			else
			{
				OnNotificationsCleared();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new Container();
		}
	}
}
