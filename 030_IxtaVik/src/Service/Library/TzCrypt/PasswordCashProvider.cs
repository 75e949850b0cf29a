/*
 * Caches a password per scope id in a static dictionary, so every provider built with the same
 * scope id shares one password and one access time. Reading or writing Password refreshes the
 * access time. IsAlive stays true while no more than CashPeriod milliseconds have passed since
 * that access.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace IxtaVik.Encryption
{
	public class PasswordCashProvider	: IPasswordCashProvider
	{
		public PasswordCashProvider(int cashPeriod, string scopeId = "")
		{
			CashPeriod = cashPeriod;
            _scopeId = scopeId;
			// TryAdd keeps an existing scope, so a second provider for the same id does not clear
			// the cached password.
			_scopes.TryAdd(scopeId, new CashScope());
		}
		
		protected static void Reset()
		{
			lock( _scopes )
			{
				foreach (var scope in _scopes.Values)
				{
					scope.password = null;
					scope.lastAccessTime = DateTime.MinValue;
				}
            }
		}

		/// <summary>
		/// Before the first access, lastAccessTime is DateTime.MinValue, which gives a huge elapsed
		/// time, so IsAlive is false.
		/// </summary>
		public bool IsAlive { get { return (DateTime.Now - Scope.lastAccessTime).TotalMilliseconds <= CashPeriod; } }

        public int   	CashPeriod 		{ get; set; }
        
        public string 	Password 		
		{ 
			get 
			{
				lock( Scope.syncObj )
						Scope.lastAccessTime = DateTime.Now;
						
				return Scope.password; 
			} 
			set 
			{
				lock( Scope.syncObj )
				{
					Scope.password = value;
                    Scope.lastAccessTime = DateTime.Now;
                }
			} 
		}

		private CashScope Scope => _scopes[_scopeId];
		private class CashScope
		{
			public object 	syncObj 		= new object();
			public DateTime lastAccessTime 	= DateTime.MinValue;
			public string	password 		= string.Empty;
		}
		
		private string _scopeId;
		private static ConcurrentDictionary<string, CashScope> _scopes = new ConcurrentDictionary<string, CashScope>();
    }
}
