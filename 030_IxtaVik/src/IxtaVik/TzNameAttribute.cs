using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzNameAttribute.
	/// </summary>
	public class NameAttribute : Attribute
	{
		public readonly string Name;

		public NameAttribute(string Name)
		{
			this.Name = Name;
		}

        /// <summary>
        /// Gets attribute Name
        /// </summary>
        /// <returns>Attribute Name</returns>
        public override string ToString()
        {
			return Name;
        }
    }

	public class AlternateNameAttribute : NameAttribute
	{
		public readonly string AlternateName;

		public AlternateNameAttribute(string Name, string AlternateName) : base(Name)
		{
			this.AlternateName = AlternateName;
		}

		/// <summary>
		/// Gets attribute Name
		/// </summary>
		/// <returns>Attribute Name</returns>
		public override string ToString()
		{
			return Name;
		}
	}
}
