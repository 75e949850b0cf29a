using System;
using IxtaVik;
using ATM;

namespace ATM
{
    /// <summary>
    /// Base exception thrown by this component
    /// Throws a plain exception with the given message unless the current import is cancelled
    /// </summary>
    public class AtmException : Exception
    {
        #region Construction
        internal AtmException() { }
        internal AtmException(string _message)
        {
            if (!TzSesamParser.Cancelled)
                throw new Exception(_message);
        }

        internal AtmException(String _message, Exception _innerException)
        {
            if (!TzSesamParser.Cancelled)
                throw new Exception(_message, _innerException);
        }
        #endregion
    }


    /// <summary>
    /// Exception raised when a call on a COM object fails
    /// </summary>
    public class AlibabaErrorException : AtmException
    {
        /// <summary>
		/// Create new exception 
        /// </summary>
        /// <param name="message">message for exception</param>
        internal AlibabaErrorException(string message)
            : base(message)
        {
        }
    } 


	/// <summary>
	/// Exception raise by cancel
	/// </summary>
	public class AtmCancelledException : AtmException
	{
		/// <summary>
		/// Create new exception 
		/// </summary>
		internal AtmCancelledException() : base(TzLocalization.CreateText(155501, "OLE error : {0}", new object[] { "UNKNOWN ERROR" })) { }
	}

	/// <summary>
	/// Import exception thrown by this component
	/// </summary>
	public class AtmImportException : AtmException
	{
		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="_exception">exception to be an inner to the created one</param>
		public AtmImportException(OBBENIX.Base.ObbenixImportException _exception)
			: base(TzLocalization.CreateText(155501, "OLE error : {0}", new object[] { "UNKNOWN ERROR" }), _exception) { }
	}

    /// <summary>
	/// Exception raise by OLE 
	/// </summary>
	public class AtmOleErrorException : AtmException
    {
		/// <summary>
		/// Create new exception 
		/// </summary>
		/// <param name="message">message for exception</param>
		public AtmOleErrorException(string message) : base(TzLocalization.CreateText(155501, "OLE error : {0}.Probably Sesam is not installed on your computer. Please install first Sesam Finanzbuchhaltung (from Version 4.75 on)", new object[] { message })) { }

		/// <summary>
		/// Create new exception 
		/// </summary>
		/// <param name="message">message for exception</param>
		/// <param name="_exception">the coorespinding exception</param>
		public AtmOleErrorException(string message, Exception _exception) : base(TzLocalization.CreateText(155501, "OLE error : {0}.Probably Sesam is not installed on your computer. Please install first Sesam Finanzbuchhaltung (from Version 4.75 on)", new object[] { message }), _exception) {}
	}


    public class AtmVatErrorException : AtmException
    {
        /// <summary>
        /// Create new exception 
        /// </summary>
        /// <param name="vatCode">VAT code that was not found</param>
        public AtmVatErrorException(string vatCode)
            : base(TzLocalization.CreateText(155534, "Code '{0}' does not exist in Vat convertion table", new object[] { vatCode }))
        {
        }
    }
}
