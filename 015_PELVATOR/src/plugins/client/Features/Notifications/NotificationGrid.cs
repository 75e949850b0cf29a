/*
 * A read-only grid that lists notifications in time, source and message columns, with each row
 * keeping its Notification in Tag. AddNotifications appends rows and ClearNotifications removes
 * them, and both do nothing once the control is disposed. Double-clicking a row shows the full
 * message in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using IxtaVik.Features.Notifications;
using PelriDor;

namespace PelvaTor.Features.Notifications
{
	public class NotificationGrid : TzGrid, INotificationContol
	{
		private const string COL_TIME = "time";
		private const string COL_SOURCE = "source";
		private const string COL_MESSAGE = "message";

		[TzConfigItem]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override TzColumnCollection Columns => base.Columns;

		protected override void InitControl()
		{
			base.InitControl();

			ReadOnly = true;
			CanAddNewRow = false;
			BorderStyle = BorderStyle.FixedSingle;
			BorderColor = SystemColors.ControlDark;

			var col = new TzColumn {Name = COL_TIME, Caption = TzLocalization.Localize( "ID_NOTIFICATION_TIME" ), Width = 80};
			Columns.Add( col, -1 );

			col = new TzColumn {Name = COL_SOURCE, Caption = TzLocalization.Localize( "ID_NOTIFICATION_SOURCE" ), Width = 80};
			Columns.Add( col, -1 );

			col = new TzColumn {Name = COL_MESSAGE, Caption = TzLocalization.Localize( "ID_NOTIFICATION_MESSAGE" ), Width = 400};
			Columns.Add( col, -1 );
		}

		protected override void OnMouseDoubleClicked( object sender, EventArgs args )
		{
			base.OnMouseDoubleClicked( sender, args );

			var notification = SelectedRow.Tag as Notification;
			if( notification != null )
			{
				// Without a caption, the title follows the status: error, warning, otherwise
				// information. The icon uses the same three-way choice.
				string caption = notification.Caption ?? (notification.Status == NotificationStatus.Error ? TzLocalization.Localize( "ID_ERROR" ) : notification.Status == NotificationStatus.Warning ? TzLocalization.Localize( "ID_WARNING" ) : TzLocalization.Localize( "ID_INFORMATION" ));
				string message = notification.Message ?? "ID_EMPTY";
				MessageBox.Show( this, message, caption, MessageBoxButtons.OK, notification.Status == NotificationStatus.Error ? MessageBoxIcon.Error : notification.Status == NotificationStatus.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information );
			}
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			// Skipped until the columns exist. The message column takes the remaining width minus
			// 20, e.g. a 600-pixel grid gives 600 - 80 - 80 - 20 = 440.
			if( Columns.Count > 0 && !IsDisposed )
			{
				Columns[COL_MESSAGE].Width = Width - Columns[COL_TIME].Width - Columns[COL_SOURCE].Width - 20;
			}
		}

		public void ClearNotifications()
		{
			if( IsDisposed )
				return;

			Rows.Clear();
		}

		public void AddNotifications( Notification[] notifications )
		{
			if( IsDisposed )
				return;

			// Rows are collected first and added in a single AddRange. EndUpdate sits in finally
			// so that a failing notification still ends the update.
			var rows = new List<TzRow>();

			BeginUpdate();

			try
			{
				foreach( Notification notification in notifications )
				{
					string time = notification.DateTime.ToLongTimeString();
					string message = notification.Message;
					// An exception attached as InfoObject adds its message in brackets, e.g. "Save
					// failed (Disk full)".
					if( notification.InfoObject is Exception )
						message += " (" + (notification.InfoObject as Exception).Message + ")";

					var row = NewRow();
					row[COL_TIME].Value = time;
					row[COL_SOURCE].Value = notification.Caption;
					row[COL_MESSAGE].Value = message;
					row.Tag = notification;
					foreach( TzColumn col in Columns )
					{
						// The color string is parsed as an HTML color, such as "#FF0000" or "Red",
						// and applied to every cell, which is also made not editable.
						row[col].ForeColor = ColorTranslator.FromHtml( notification.Color );
						row[col].Editable = false;
					}

					rows.Add( row );
				}

				Rows.AddRange( rows );
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// Explicit interface member that forwards to the control's own IsDisposed.
		/// </summary>
		bool INotificationContol.IsDisposed => IsDisposed;
	}
}
