/*
 * Base class for every wrapper in this namespace. It holds one late-bound object and reaches its
 * members by name through Type.InvokeMember, with separate helpers to get a property, set a
 * property and call a method. Every failure except a thread abort is rethrown as
 * AtmOleErrorException with the member name and the subclass's ObjectName in the message, so
 * callers see one exception type for all failed calls. Subclasses only supply names and cast
 * results.
 */
using System;
using System.Reflection;

namespace ATM.AlibabaData
{
	public abstract class AlibabaObject
	{
		/// <summary>
		/// Exposes the wrapped object so that it can be passed as an argument to other late-bound
		/// calls, as AddNewKonto does with Einfugen.
		/// </summary>
		internal virtual object _Obj { get { return obj; } }

		public virtual string ObjectName { get { return string.Empty; } }
		
		protected Type Type;
		private object obj;

		protected AlibabaObject(object _obj)
		{
			obj = _obj;
			// Calling GetType on a null object throws NullReferenceException, so every wrapper
			// needs a non-null object.
			Type = _obj.GetType();
		}
		
		protected object GetProperty(string _property)
		{
            try
            {
                // InvokeMember performs the lookup and call by name on each access, with no
                // caching, so each property read is a separate late-bound call.
                return this.Type.InvokeMember(_property, BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, this.obj, emptyArgs);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AtmOleErrorException("Can not get property " + _property + " of object " + this.ObjectName, ex);
            }
		}

		protected object SetProperty(string _property, object value)
		{
            try
            {
                // The value is wrapped in a one-element argument array, as InvokeMember requires
                // for a property set.
                return this.Type.InvokeMember(_property, BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, this.obj, new object[] { value });
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AtmOleErrorException("Can not set property " + _property + " of object " + this.ObjectName, ex);
            }
		}
		
		protected object InvokeMethod(string _method, object[] _args)
		{
            try
            {
                // Arguments are passed positionally in array order.
                return this.Type.InvokeMember(_method, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, this.obj, (object[])_args);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AtmOleErrorException("Can not get method " + _method + " of object " + this.ObjectName, ex);
            }
		}

		protected object InvokeMethod(string _method)
		{
			return this.InvokeMethod(_method, emptyArgs);
		}

		/// <summary>
		/// A shared zero-length array for calls without arguments. Since it has no elements,
		/// sharing it cannot leak values between calls.
		/// </summary>
		protected static object[] emptyArgs = new object[0];
	}
}
