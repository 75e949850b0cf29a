/*
 * Describes an object identified by a Guid and a name, with property access and method calls by
 * name. SetProxy hands it an IAlibabaProxy, whose operations have the same three shapes.
 */
using ATM;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LORRADEX
{
	public interface IAlibabaObject
	{
		System.Guid ID {get;}
		string ObjectName {get;}
		object Obj {get;}
		object GetProperty(string property);
		object SetProperty(string property, object value);
		object InvokeMethod(string method, object[] args);
		void SetProxy(IAlibabaProxy proxy);
	}
}
