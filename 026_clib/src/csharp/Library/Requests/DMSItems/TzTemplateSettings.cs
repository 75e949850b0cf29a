using System;
using System.Data.SqlServerCe;
using System.Reflection;
using IxtaVik;

namespace TelbeNix
{
	public class TzTemplateSettingsComparer : System.Collections.IComparer
	{
		//Name
		//ProfileID
		//IsDefault
		//SystemIndex

		public int Compare(object _x, object _y)
		{
			TzTemplateSettings x = (TzTemplateSettings)_x;
			TzTemplateSettings y = (TzTemplateSettings)_y;

			if(x.IsDefault == false && y.IsDefault == false)
				return System.String.Compare(x.Name, y.Name);

			if(x.IsDefault == true && y.IsDefault == false)
				return -1;

			if(x.IsDefault == false && y.IsDefault == true)
				return 1;

			int xidx = x.SystemIndex;
			int yidx = y.SystemIndex;

			if(xidx == yidx)
				return System.String.Compare(x.Name, y.Name);

			return xidx.CompareTo(yidx);
		}
	}

	/// <summary>
	/// Attribute to distinguish properties of  TemplateSettings child class which are need to be copied or not. 
	/// </summary>
	public class TzCopyPropertyAttribute : Attribute
	{
	}

	/// <summary>
	/// TzTemplateSettings generated property change event arguments which gives the ability to cancel property change. 
	/// </summary>
	/// <param name="sender">Sender of the event.</param>
	/// <param name="property">Property, which will be changed.</param>
	/// <param name="oldValue">Old value of property before change.</param>
	/// <param name="newValue">New value of property after change.</param>
	public class TzTemplateSettingsEventArgs
	{
		public readonly TzTemplateSettings Sender;
		public readonly PropertyInfo Property;
		public readonly object OldValue;
		public readonly object NewValue;

		private bool canceled;

		/// <summary>
		/// Whether this event be canceled or not.
		/// </summary>
		public bool Cancel
		{
			get { return canceled; }
			set { canceled = value; }
		}

		public TzTemplateSettingsEventArgs(TzTemplateSettings sender, PropertyInfo property, object oldValue, object newValue)
		{
			this.Sender = sender;
			this.Property = property;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		/// <summary>
		/// Changes TzTemplateSettings with new value.
		/// </summary>
		public void ChangeValue()
		{
			this.ChangeValue(Sender);
		}

		/// <summary>
		/// Changes TzTemplateSettings with new value.
		/// </summary>
		public void ChangeValue(TzTemplateSettings settings)
		{
			settings.GetType().GetProperty(Property.Name).SetValue(settings, NewValue, null);
		}
	}

	/// <summary>
	/// Keep current TzTemplateSettings for given DMS
	/// </summary>
	[TzCustomConfigClass] //GNC024
	public class TzTemplateSettingsItems<T>:TzConfigItems<T>
	{
		public override string Name
		{
			get { return "TzTemplateSettingsItems"; }
		}

		private Guid _default = Guid.Empty;
		[TzConfigItem]
		public Guid Default
		{
			get { return _default; }
			set { _default = value; }
		}
	}
}
