/*
 * Holds one localized entry: its id, text, tooltip, verification state, a hidden flag and an
 * internal stringFID that starts at Int32.MaxValue. Copy duplicates every field, while Equals
 * compares only the id's string form, text, tooltip and verified, ignoring stringFID and hidden.
 */
using System;
//////////////////////////////////////////////////////////////////////////
namespace IxtaVik
{
	//--------------------------------------------------------------------
	public class LocString
	{
		//--------------------------------------------------------------------
		internal int    stringFID { get; set; } = Int32.MaxValue;
		//--------------------------------------------------------------------
		public object id       { get; set; }
		public string text     { get; set; }
		public string tooltip  { get; set; }
		public Boolean? verified { get; set; }
		internal bool   hidden { get; set; }

		internal string stringID {
			// id must be non-null, since this calls ToString on it and Equals reads it on both
			// entries.
			get { return id.ToString(); }
		}
		
		public LocString Copy() {
			LocString li = new LocString();
			li.id        = this.id;
			li.text      = this.text;
			li.tooltip   = this.tooltip;
			li.stringFID = this.stringFID;
			li.verified  = this.verified;
			li.hidden    = this.hidden;
			return li;
		}

		/// <summary>
		/// An overload, not an override of object.Equals, so collections calling Equals(object)
		/// still compare by reference.
		/// </summary>
		public bool Equals(LocString item) {
			return this.stringID == item.stringID && this.text == item.text
					&& this.tooltip == item.tooltip && this.verified == item.verified;
		}
		//--------------------------------------------------------------------
		public override string ToString() {
			return string.Format("id: '{0}' text: '{1}'", id, this.text);
		}
	}
}
