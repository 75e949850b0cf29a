/*
 * Exception types for this namespace: one carries a command error code, defaulting to
 * ERROR_MESSAGE, and a separate type signals a halt.
 */
using System;

namespace IxtaVik {
	public class ObbenixException : Exception {
		/// <summary>
		/// Walks to the innermost exception and wraps it, so Message becomes the root cause's text.
		/// </summary>
		public static ObbenixException FromException(Exception ex) {
			while(ex.InnerException != null)
				ex = ex.InnerException;
			return new ObbenixException(ex);
		}
		public ObbenixException(Exception ex) : base(ex.Message, ex) { }
		public TzCommandError CommandError { get; set; } = TzCommandError.ERROR_MESSAGE;
		public ObbenixException(string message, TzCommandError err = TzCommandError.ERROR_MESSAGE) : base(message) {
			CommandError = err;
		}
		public ObbenixException(string message, Exception ex) : base(message, ex) {
			
		}
	}
	public class ObbenixHaltException : Exception {
		public ObbenixHaltException(string message) : base(message) {
			
		}
	}

}
