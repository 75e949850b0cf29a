/*
 * Lets an AlibabaEnumerableObject be walked with foreach. Each GetEnumerator call, generic or not,
 * builds a new AlibabaEnumerator over the same source object. That enumerator hands MoveNext,
 * Reset and Current to an AlibabaObjectEnumerator and casts Current back to T.
 */
using LORRADEX;
namespace ATM
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class AlibabaEnumerable<T> : IEnumerable<T>, IEnumerable where T : AlibabaEnumerableObject
	{
		private readonly T _source;

		public AlibabaEnumerable(T source)
		{
			_source = source;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return new AlibabaEnumerator<T>(_source);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new AlibabaEnumerator<T>(_source);
		}
	}

	public class AlibabaEnumerator<T> : IEnumerator<T>, IDisposable, IEnumerator where T : AlibabaEnumerableObject
	{
		private AlibabaObjectEnumerator _objectEnumerator;

		public AlibabaEnumerator(T source)
		{
			_objectEnumerator = new AlibabaObjectEnumerator(source);
		}

		/// <summary>
		/// The cast goes through object because the inner enumerator's Current is not statically T;
		/// a value that is not a T throws InvalidCastException.
		/// </summary>
		public T Current => (T)(object)_objectEnumerator.Current;

		object IEnumerator.Current => _objectEnumerator.Current;

		/// <summary>
		/// Nothing is released here, and the inner object enumerator is not disposed.
		/// </summary>
		public void Dispose()
		{
		}

		public bool MoveNext()
		{
			return _objectEnumerator.MoveNext();
		}

		public void Reset()
		{
			_objectEnumerator.Reset();
		}
	}
}
