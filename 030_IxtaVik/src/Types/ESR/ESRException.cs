/*
 * An exception that carries a TzCommandError code, exposed as CommandError, instead of a message.
 */
using System;

namespace IxtaVik.ESR
{
	public class ESRException : System.Exception
	{
		private TzCommandError m_error;
		
		public ESRException(TzCommandError err)
			: base()
		{
			m_error = err;
		}

		public TzCommandError CommandError { get { return m_error; } }
	}
}
