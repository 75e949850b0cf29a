/*
 * Registers XML serialization overrides for the given settings keys.
 */
using System.Xml.Serialization;

namespace IxtaVik
{
	public interface IXmlAttributeOverrides
	{
		void SetXMLOverrides(XmlAttributeOverrides overrides, params TzSettingsKey[] keys);
		}
}
