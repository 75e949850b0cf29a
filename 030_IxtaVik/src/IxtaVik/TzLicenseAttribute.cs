/*
 * Base attribute that stores a license enum, either an item type or a group type, in Type.
 * TzLicenseEnumAttribute adds an access area, which stays at its default unless the three-argument
 * constructor is used.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Base class for Licensing Enum Attributes
	/// </summary>
	public abstract class TzLicenseAttributeBase : Attribute
	{
		/// <summary>
		/// The NONE initializer is always replaced by the constructor argument.
		/// </summary>
		private Enum m_type = TzLicenseItemType.NONE;

		public TzLicenseAttributeBase(Enum type)
		{
			m_type = type;
		}

		public Enum Type { get { return m_type; } }
	}

	/// <summary>
	/// Summary description for TzLicenseEnumAttribute.
	/// </summary>
	public class TzLicenseEnumAttribute : TzLicenseAttributeBase
	{
		public readonly TzAccessArea area;

		public TzLicenseEnumAttribute(TzLicenseGroupType type) : base(type)
		{
		}

		public TzLicenseEnumAttribute(TzLicenseItemType type) : base(type)
		{
		}

		public TzLicenseEnumAttribute(TzLicenseItemType type, TzAccessArea area) : base(type)
		{
			this.area = area;
		}
	}

}
