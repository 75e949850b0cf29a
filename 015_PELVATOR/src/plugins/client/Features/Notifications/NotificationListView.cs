/*
 * A details-view list of notifications with time, source and message columns, used by
 * NotificationPanel. AddNotifications adds one item per notification, at the end or at the top
 * depending on AppendMessagesToEnd, and then fits the column widths; ClearNotifications empties
 * the list. GetVisibleScrollbars works out from item and column geometry which scrollbars the list
 * needs. Double-clicking an item shows its message in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using IxtaVik.Features.Notifications;

namespace PelvaTor.Features.Notifications
{
	public class NotificationListView : ListView, INotificationContol
	{
		private ColumnHeader columnNone;
		private ColumnHeader columnTime;
		private ColumnHeader columnSource;
		private ColumnHeader columnMessage;

		public bool AppendMessagesToEnd { get; set; } = true;

		public NotificationListView()
		{
			AutoArrange = false;
			FullRowSelect = true;
			HeaderStyle = ColumnHeaderStyle.Nonclickable;
			HideSelection = false;
			MultiSelect = false;
			UseCompatibleStateImageBehavior = false;
			View = View.Details;

			if( !DesignMode )
			{
				columnNone = new ColumnHeader();
				columnTime = new ColumnHeader();
				columnSource = new ColumnHeader();
				columnMessage = new ColumnHeader();

				// An item's own text goes in the first column, which stays empty and zero wide, so
				// the three subitems fill the visible columns.
				columnNone.Text = "";
				columnNone.Width = 0;
				columnTime.Text = TzLocalization.Localize( "ID_NOTIFICATION_TIME" );
				columnTime.Width = 80;
				columnSource.Text = TzLocalization.Localize( "ID_NOTIFICATION_SOURCE" );
				columnSource.Width = 80;
				columnMessage.Text = TzLocalization.Localize( "ID_NOTIFICATION_MESSAGE" );
				columnMessage.Width = 400;

				Columns.AddRange( new ColumnHeader[] {columnNone, columnTime, columnSource, columnMessage} );
			}
		}

		/// <summary>
		/// Welche Bildlaufleisten die Liste zeigt: senkrecht, wenn die Zeilen nicht in die Fläche passen,
		/// waagrecht, wenn die Spalten breiter sind als die Fläche.
		/// </summary>
		public ScrollBars GetVisibleScrollbars()
		{
			bool vertical = false;
			bool horizontal = false;
			if( Items.Count > 0 )
			{
				Rectangle first = GetItemRect( 0 );
				Rectangle last = GetItemRect( Items.Count - 1 );
				// A first item above the top means the list is scrolled down; a last item below
				// the client area means rows are cut off.
				vertical = first.Top < 0 || last.Bottom > ClientSize.Height;
			}
			int width = 0;
			foreach( ColumnHeader column in Columns )
				width += column.Width;
			// E.g. column widths 0 + 80 + 80 + 400 = 560 exceed a 323-pixel client width, which
			// gives a horizontal bar.
			horizontal = width > ClientSize.Width;
			if( vertical && horizontal ) return ScrollBars.Both;
			if( vertical ) return ScrollBars.Vertical;
			if( horizontal ) return ScrollBars.Horizontal;
			return ScrollBars.None;
		}

		public void ClearNotifications()
		{
			if( IsDisposed ) return;
			Items.Clear();
		}

		public void AddNotifications( Notification[] notifications )
		{
			if( IsDisposed ) return;

			BeginUpdate();

			foreach( Notification notification in notifications )
			{
				string time = notification.DateTime.ToLongTimeString();

				var item = new ListViewItem();
				item.Tag = notification;
				item.ForeColor = ColorTranslator.FromHtml( notification.Color );
				item.SubItems.Add( time ); //column 1
				item.SubItems.Add( notification.Caption ); //column 2
				item.SubItems.Add( notification.Message ); //column 3

				if( AppendMessagesToEnd )
				{
					Items.Add( item );
				}
				else
				{
					// Inserting each item at index 0 reverses a batch: adding A then B leaves B
					// above A.
					Items.Insert( 0, item );
				}
			}

			AutoResizeColumns( ColumnHeaderAutoResizeStyle.ColumnContent );
			AutoResizeColumns( ColumnHeaderAutoResizeStyle.HeaderSize );

			EndUpdate();
		}

		protected override void OnMouseDoubleClick( MouseEventArgs e )
		{
			base.OnMouseDoubleClick( e );

			// MultiSelect is off, so at most one item is selected and only the first one is read.
			if( SelectedItems.Count == 0 ) return;

			var notification = SelectedItems[0].Tag as Notification;
			if( notification != null )
			{
				// A missing caption falls back to a localized title chosen by status, and a
				// missing message falls back to the text ID_EMPTY.
				string caption = notification.Caption ?? (notification.Status == NotificationStatus.Error ? TzLocalization.Localize( "ID_ERROR" ) : notification.Status == NotificationStatus.Warning ? TzLocalization.Localize( "ID_WARNING" ) : TzLocalization.Localize( "ID_INFORMATION" ));
				string message = notification.Message ?? "ID_EMPTY";
				MessageBox.Show( this, message, caption, MessageBoxButtons.OK, notification.Status == NotificationStatus.Error ? MessageBoxIcon.Error : notification.Status == NotificationStatus.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information );
			}
		}

		bool INotificationContol.IsDisposed => IsDisposed;
	}
}
