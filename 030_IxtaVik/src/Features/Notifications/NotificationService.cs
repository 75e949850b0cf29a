#region Using directives

using System;
using System.Collections.Generic;

#endregion

namespace IxtaVik.Features.Notifications
{
	#region NotificationStatus

	/// <summary>Art einer Mitteilung (bestimmt Farbe und Symbol der Anzeige).</summary>
	public enum NotificationStatus
	{
		None,
		Error,
		Warning,
		Succecss,
	}

	#endregion
	#region Notification

	/// <summary>Eine Mitteilung des Clients an den Benutzer (Meldungen der Serververbindung, Hintergrundaufträge).</summary>
	public class Notification
	{
		private string color;

		/// <summary>Zeitpunkt der Mitteilung.</summary>
		public DateTime DateTime { get; set; } = DateTime.Now;
		/// <summary>Quelle bzw. Titel der Mitteilung.</summary>
		public string Caption { get; set; }
		/// <summary>Der Text der Mitteilung.</summary>
		public string Message { get; set; }
		public NotificationStatus Status { get; set; }
		/// <summary>Zusätzliches Objekt (eine Exception wird mit ihrer Meldung angezeigt).</summary>
		public object InfoObject { get; set; }
		/// <summary>Schriftfarbe als HTML-Farbe; ohne Angabe nach dem Status.</summary>
		public string Color
		{
			get
			{
				if (!String.IsNullOrEmpty(color))
					return color;
				switch (Status)
				{
					case NotificationStatus.Error: return "Red";
					case NotificationStatus.Warning: return "DarkOrange";
					case NotificationStatus.Succecss: return "Green";
					default: return "Black";
				}
			}
			set { color = value; }
		}
	}

	#endregion
	#region INotificationContol

	/// <summary>Eine Anzeige der Mitteilungen (Liste oder Gitter).</summary>
	public interface INotificationContol
	{
		bool IsDisposed { get; }
		void AddNotifications(Notification[] notifications);
	}

	#endregion
	#region NotificationService

	public delegate void NotificationReceivedHandler(Notification notification);
	public delegate void NotificationClearedHandler();

	/// <summary>
	/// Sammelt die Mitteilungen des Prozesses und meldet neue an die Anzeigen (NotificationControl der Statusleiste).
	/// Die Ereignisse kommen im Thread des Absenders.
	/// </summary>
	public static class NotificationService
	{
		private static readonly object sync = new object();
		private static readonly List<Notification> notifications = new List<Notification>();

		public static event NotificationReceivedHandler NotificationReceived;
		public static event NotificationClearedHandler NotificationCleared;

		/// <summary>Nimmt eine Mitteilung auf und meldet sie.</summary>
		public static void Notify(Notification notification)
		{
			if (notification == null)
				return;
			lock (sync)
				notifications.Add(notification);
			NotificationReceived?.Invoke(notification);
		}
		/// <summary>Die bisherigen Mitteilungen (älteste zuerst).</summary>
		public static Notification[] GetNotifications()
		{
			lock (sync)
				return notifications.ToArray();
		}
		/// <summary>Verwirft alle Mitteilungen und meldet es.</summary>
		public static void Clear()
		{
			lock (sync)
				notifications.Clear();
			NotificationCleared?.Invoke();
		}
	}

	#endregion
}
