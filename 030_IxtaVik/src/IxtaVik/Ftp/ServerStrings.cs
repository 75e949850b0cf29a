using System;
using System.ComponentModel;
using System.Collections;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Represents a collection of FTP server strings. Used by various aspects
	/// of functionality in the FTP API like determining whether a transfer 
	/// succeeded or not.
	/// </summary>
	public class ServerStrings : System.Collections.CollectionBase
	{
		private System.ComponentModel.PropertyChangedEventHandler propertyChangeHandler;

		public void Add(string str)
		{
			List.Add(str);
			OnMemberChanged();
		}

		public void AddRange(string[] strs)
		{
			foreach (string s in strs)
			{
				List.Add(s);
			}

			OnMemberChanged();
		}

		public bool Contains(string str)
		{
			return List.Contains(str);
		}

		public void CopyTo(string[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(string str)
		{
			return List.IndexOf(str);
		}

		public void Insert(int index, string str)
		{
			List.Insert(index, str);
			OnMemberChanged();
		}

		public string this[int index]
		{
			get { return (string) List[index]; }
			set 
			{ 
				if ((string) List[index] != value)
				{
					List[index] = value; 
					OnMemberChanged();
				}
			}
		}

		public void Remove(string str)
		{
			List.Remove(str);
			OnMemberChanged();
		}

		/// <summary>
		/// Returns true if this server string object contains a string that 
		/// is contained in the supplied reply string.
		/// </summary>
		public bool Matches(string reply)
		{
			string upperReply = reply.ToUpper();

			// Loop through string collection
			for (int i = 0; i < Count; i++)
			{
				string serverString = this[i];

				if (upperReply.IndexOf(serverString.ToUpper()) >= 0)
				{
					return true;
				}
			}

			return false;
		}

		private void OnMemberChanged()
		{
			if (this.propertyChangeHandler != null)
			{
				this.propertyChangeHandler(this, new PropertyChangedEventArgs(null));
			}
		}

		internal PropertyChangedEventHandler PropertyChangeHandler
		{
			get { return propertyChangeHandler; }
			set { propertyChangeHandler = value; }
		}
	}
}
