/*
 * Keeps stopwatches in a static table keyed by an integer id and shows their results in message
 * boxes. Start creates or restarts an entry, and Stop computes the elapsed interval. Pause and
 * Resume carry earlier time forward through the addons field, which Stop adds to every interval.
 */
namespace IxtaVik
{
	using System;
	using System.Collections;
	using System.Threading;
	using System.Windows.Forms;

	public static class TzTimer
	{
		private static Hashtable hashData = new Hashtable();

		#region class Data

		/// <summary>
		/// ToString prints each unit as a total, not a remainder: 90 seconds shows HOURS 0, MINUTES
		/// 1, SECONDS 90 and MILLISECONDS 90000.
		/// </summary>
		public class Data
		{
			public DateTime timeBegin;
			public DateTime timeEnd;
			public TimeSpan interval;
			public TimeSpan addons;
			public string message;

			public override string ToString()
			{
				return
					"BEGIN: " + timeBegin.ToLongTimeString() + 
					"\nEND: " + timeEnd.ToLongTimeString() + 
					"\n\nTIME:" +
					"\nHOURS:\t\t" + ( ( int )interval.TotalHours ).ToString() +
					"\nMINUTES:\t" + ( ( int )interval.TotalMinutes ).ToString() +
					"\nSECONDS:\t" + ( ( int )interval.TotalSeconds ).ToString() +
					"\nMILLISECONDS:\t" + ( interval.TotalMilliseconds ).ToString();
			}
		}
		#endregion class Data

		/// <summary>
		/// Reusing an id resets its begin and end times but keeps addons.
		/// </summary>
		public static void Start( int id, string message )
		{
			Data data = GetData( id );
			if( data == null )
			{
				data = new Data();
				hashData.Add( id, data );
			}
			data.message = message;
			data.timeBegin = data.timeEnd = DateTime.Now;
		}

		public static void Stop( int id )
		{
			Data data = GetData( id );
			if( data != null )
			{
				data.timeEnd = DateTime.Now;
				// Example: a timer paused after 5 s, resumed, and stopped 3 s later gives 8 s.
				data.interval = data.addons + data.timeEnd.Subtract( data.timeBegin );
			}
		}

		public static void ShowStopped( int id )
		{
			Stop( id );
			Show( id );
		}

		public static void ShowStopped()
		{
			StopAll();
			ShowAll();
		}

		/// <summary>
		/// Stores the time so far in addons. Resume restarts the clock through Start, and the next
		/// Stop adds the new span to it.
		/// </summary>
		public static void Pause( int id )
		{
			Stop( id );
			Data data = GetData( id );
			if( data != null )
			{
				data.addons = data.interval;
			}
		}

		public static void Resume( int id )
		{
			Data data = GetData( id );
			if( data != null )
			{
				Start( id, data.message );
			}
		}

		public static void StopAll()
		{
			// Stop changes only the Data objects, not the table, so enumerating the keys here is
			// allowed.
			foreach( int id in hashData.Keys )
			{
				Stop( id );
			}
		}

		public static string GetText( int id )
		{
			Data data = GetData( id );
			if( data != null )
			{
				return data.ToString();
			}
			return "Timer not exist";
		}

		public static Data GetData( int id )
		{
			// Hashtable returns null for a missing key, so an unknown id gives null.
			object o = hashData[ id ];
			if( o != null )
			{
				return ( Data )o;
			}
			return null;
		}

		public static void Show( int id )
		{
			Data data = GetData( id );
			// The message box runs on a pool thread so the caller is not blocked. For an unknown
			// id, data is null and a "Timer not exist" box is shown.
			ThreadPool.QueueUserWorkItem(
				delegate( Object o )
				{
					if( o != null )
					{
						MessageBox.Show( o.ToString(), data.message, MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
					else
					{
						MessageBox.Show( "Timer not exist" );
					}
				}, data );
		}

		public static void ShowAll()
		{
			// Ids pass through a stack, so the boxes are queued in the reverse of the key
			// enumeration order.
			Stack stack = new Stack();
			foreach( int id in hashData.Keys )
			{
				stack.Push( id );
			}
			while( stack.Count > 0 )
			{
				Show( ( int )stack.Pop() );
			}
		}
	}
}
