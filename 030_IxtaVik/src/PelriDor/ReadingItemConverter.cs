/*
 * Lets the form designer serialize a ReadingItem as code: the object is rebuilt through its
 * parameterless constructor, and conversions to any other target type are left to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;


namespace PelriDor
{
	/// <summary>
	/// TypeConverter used with the <see cref="ReadingItem"/> class.
	/// </summary>
	public class ReadingItemConverter : TypeConverter
	{
		/// <inheritdoc />
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo (context, destinationType);
		}

		/// <inheritdoc />
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor))
			{
				ConstructorInfo ci = typeof(ReadingItem).GetConstructor(new Type[]{});
				ReadingItem c = (ReadingItem) value;
				// Passing false for isComplete tells the serializer the constructor call alone
				// does not describe the item, so its remaining properties are written as separate
				// assignments.
				return new InstanceDescriptor(ci, new object[]{}, false);
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
}
