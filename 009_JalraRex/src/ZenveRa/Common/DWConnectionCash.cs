/*
 * Keeps process-wide caches of login cookies and ServiceConnection objects for the DocuWare
 * client, keyed by URL, user and password, plus the Windows-authentication flag for connections.
 * The static methods lowercase URL and user before every store or lookup, so only the password
 * stays case-sensitive. Values live in CashDictionary, a lock-guarded tree of nested dictionaries
 * with one level per key part. Lookups report stale entries as null without removing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DocuWare.Platform.ServerClient;

namespace RenvaVex {
	static class DWConnectionCash {
		public static void CashCookies(string url, string user, string password, CookieCollection cookies) {
			url = url.ToLower();
			user = user.ToLower();
			_cookiesCash.CashValue(cookies, url, user, password);
		}
		public static CookieCollection GetCookies(string url, string user, string password) {
			url = url.ToLower();
			user = user.ToLower();
			var cookies = _cookiesCash.GetValue(url, user, password);
			// wenn die Cookies alt sind wird null returniert, dann muss man sich neu anmelden
			if (cookies != null) {
				foreach (Cookie cookie in cookies) {
					// An empty collection passes this check and is returned as is.
					if (cookie.Expired) return null;
				}
			}
			return cookies;
		}
		/// <summary>
		/// die ServiceConnection im Connection pool hinterlegen
		/// </summary>
		public static void CashConnection(string url, string user, string password, bool withWindowsAuthentication, ServiceConnection connection) {
			url = url.ToLower();
			user = user.ToLower();
			_connectionCash.CashValue(connection, url, user, password, withWindowsAuthentication);
		}
		/// <summary>
		/// die ServiceConnection über Connection pool holen
		/// </summary>
		public static ServiceConnection GetConnection(string url, string user, string password, bool withWindowsAuthentication) {
			url = url.ToLower();
			user = user.ToLower();
			return CheckConnection(_connectionCash.GetValue(url, user, password, withWindowsAuthentication));
		}
		/// <summary>
		/// checken ob die Verbindung noch gültig ist
		/// und nur dann zurückgeben
		/// </summary>
		private static ServiceConnection CheckConnection(ServiceConnection connection) {
			if (connection != null) {
				try {
					// Reading the first organization serves as a liveness probe: any exception,
					// including First on an empty sequence, marks the connection as dead.
					var organisaton = connection.Organizations.First();
				}
				catch {
					try {
						if (connection != null) connection.Disconnect();
					} catch {
					} finally {
						// The caller gets null and must reconnect; the dead connection stays
						// cached and is probed again next time.
						connection = null;
					}
				}
			}

			return connection;
		}
		private static CashDictionary<CookieCollection> _cookiesCash = new CashDictionary<CookieCollection>();
		private static CashDictionary<ServiceConnection> _connectionCash = new CashDictionary<ServiceConnection>();

	}

	public class CashDictionary<T>
		where T : class {
		private Dictionary<object, object> _cash = new Dictionary<object, object>();
		private object _sync = new object();
		/// <summary>
		/// Each key except the last selects or creates a nested dictionary, and the last holds the
		/// value, e.g. ("u","x","p") stores _cash["u"]["x"]["p"].
		/// </summary>
		public void CashValue(T value, params object[] keys) {
			var cash = _cash;
			lock (_sync) {
				for (int i = 0; i < keys.Length; i++) {
					var key = keys[i];
					if (i == keys.Length - 1) {
						if (!cash.ContainsKey(key))
							cash.Add(key, value);
						else
							cash[key] = value;
					}
					else {
						if (!cash.ContainsKey(key)) {
							var d = new Dictionary<object, object>();
							cash.Add(key, d);
							cash = d;
						}
						else {
							cash = (Dictionary<object, object>)cash[key];
						}
					}
				}
			}
		}
		/// <summary>
		/// Walks the same path, returning null at the first missing level or when no keys are
		/// given.
		/// </summary>
		public T GetValue(params object[] keys) {
			var cash = _cash;
			lock (_sync) {
				for (int i = 0; i < keys.Length; i++) {
					var key = keys[i];
					if (i == keys.Length - 1) {
						if (cash.ContainsKey(key))
							return (T)cash[key];
						return null;
					}
					else {
						if (!cash.ContainsKey(key)) {
							return null;
						}
						else {
							cash = (Dictionary<object, object>)cash[key];
						}
					}
				}
			}
			return null;
		}
	}
}
