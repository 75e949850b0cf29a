/*
 * Base wrapper for a late-bound object. GetProperty, SetProperty and InvokeMethod forward to the
 * proxy when one is set, and otherwise call Type.InvokeMember on obj, which for COM objects binds
 * by name at run time. ThreadAbortException passes through unchanged. Other errors are rewrapped:
 * as AlibabaErrorException for property reads and method calls, and as a plain Exception for
 * property writes. Init must run before the reflection path is used, because it supplies Type.
 * Each instance gets a new Guid as ID unless it copies one from a wrapped AlibabaObject or a
 * proxy-side object.
 */
using LORRADEX;
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;

namespace ATM
{

	/// <summary>
	/// Das Objekt 'Object' exportiert die von ODBC- vorgegebenen Eigenschaften 
    /// und Methoden. Siehe CBOdbcObjects im Environment dieses Projekts.
	/// </summary>

    [DataContract]
	public class AlibabaObject : IAlibabaObject
	{
        #region Initialize
        public object Obj { get; protected set; } // ATM Object

        [DataMember]
        public Guid ID { get; protected set; } = Guid.NewGuid();

        [DataMember]
        public virtual string ObjectName { get; protected set; } = string.Empty;

        /// <summary>
        /// Runtime type of obj, set by Init; the reflection calls resolve members on it.
        /// </summary>
        protected Type Type;
		protected object obj;
        /// <summary>
        /// Null means direct reflection; when it is set, every call goes through this proxy,
        /// whatever obj holds.
        /// </summary>
        protected IAlibabaProxy proxy;
        #endregion

        #region Constructor

		protected AlibabaObject()
		{
		}

		public AlibabaObject(object _obj)
		{
			obj = _obj;
			Init();
            // Objects returned through the proxy arrive as AlibabaObject instances, so copying
            // proxy and ID lets the new wrapper keep forwarding and identify the same remote
            // object.
            if (obj is AlibabaObject)
            {
                proxy = (obj as AlibabaObject).proxy;
                ID = (obj as AlibabaObject).ID;
            }
		}

		protected void Init()
		{
			Type = obj.GetType();
		}
        #endregion

        #region Methods
        public virtual object GetProperty(string property)
        {
            try
            {
                if(proxy != null)
                {
                    var res = proxy.GetProperty(this, property);
                    res.ThrowIfExistException();
                    return res.Result;
                }
                // DeclaredOnly with both visibility flags resolves only members declared on Type
                // itself.
                return Type.InvokeMember(property,
                                    BindingFlags.DeclaredOnly |
                                    BindingFlags.Public | BindingFlags.NonPublic |
                                    BindingFlags.GetProperty, null, obj, new object[] { });
            }
            catch (ThreadAbortException) { throw; }
            catch (Exception e)
            {
                throw new AlibabaErrorException("Can not get property " + property + " of object " + ObjectName, e);
            }
        }

        public virtual object SetProperty(string property, object value)
        {
            try
            {
                if(proxy != null)
                {
                    var tmp = proxy.SetProperty(this, property, value);
                    tmp.ThrowIfExistException();
                    return tmp.Result;
                }
                return Type.InvokeMember(property,
                                BindingFlags.DeclaredOnly |
                                BindingFlags.Public | BindingFlags.NonPublic |
                                BindingFlags.SetProperty, null, obj, new[] { value });
            }
            catch (ThreadAbortException) { throw; }
            catch (Exception e)
            {
                throw new Exception("Can not set property " + property + " of object " + ObjectName, e);
            }
        }

        /// <summary>
        /// One shared zero-length array, used for calls that take no arguments.
        /// </summary>
        protected static object[] emptyArgs = new object[0];

        public virtual object InvokeMethod(string method, params object[] args)
        {
            try
            {
                if (proxy != null)
                {
                    // This local obj is the proxy's result and shadows the field of the same name.
                    var obj = proxy.InvokeMethod(this, method, args);
                    obj.ThrowIfExistException();
                    return obj.Result;
                }
                return Type.InvokeMember(method,
                                        BindingFlags.DeclaredOnly |
                                        BindingFlags.Public | BindingFlags.NonPublic |
                                        BindingFlags.InvokeMethod, null, obj, args);
            }
            catch (ThreadAbortException) { throw; }
            catch (Exception e)
            {
                throw new AlibabaErrorException("Can not get method " + method + " of object " + ObjectName, e);
            }
        }

		public virtual object InvokeMethod(string method)
		{
			return InvokeMethod(method, emptyArgs);
		}

        public void SetProxy(IAlibabaProxy proxy)
        {
            this.proxy = proxy;
        }
        #endregion
    }
}
