/*
 * Hands out numbers made of text followed by digits, keeping one TzNumberArray per text part so
 * each text has its own numbering. A bare text with no digits is returned unchanged the first time
 * and is remembered in m_emptyNumbers.
 */
using System.Collections;
using System.Collections.Generic;

namespace IxtaVik
{
	public class TzCharacterNumberArray
	{
        private IDictionary< string, TzNumberArray > m_numbers   = new Dictionary<string, TzNumberArray>();
        private IDictionary< string, string > m_emptyNumbers = new Dictionary<string, string>(); // no number

		public string LastNum { get; private set; } = string.Empty;

		// TRICK: Parameter num must be number + character, for example 10LL (not LL10)
		public string Add( string num )
		{
			return Add( num, true );
		}
		/// <summary>
		/// ExtractNumber yields the text part and the number, with -1 meaning no number. A repeated
		/// bare text is numbered through its TzNumberArray with a request for 1. LastNum keeps the
		/// last value returned.
		/// </summary>
		public string Add( string num, bool withCheck )
		{
			int nnum = -1;
            string snum = TzUtils.ExtractNumber( num, out nnum );

			TzNumberArray numbers;

			if( !m_numbers.ContainsKey( snum ) )
			{
				numbers = new TzNumberArray();
				numbers.CurrNum = 1;
				m_numbers.Add( snum, numbers );
			}
			else
			{
				numbers = m_numbers[ snum ];
			}

			string s = string.Empty;
			if(nnum == -1)
			{
				if( m_emptyNumbers.ContainsKey( snum ) )
				{
					s = snum + numbers.Add(1, withCheck).ToString();
				}
				else
				{
					m_emptyNumbers.Add( snum, snum );
					s = snum;
				}
			}
			else
				s = snum + numbers.Add( nnum, withCheck ).ToString();

			LastNum = s;
			return s;
		}

		/// <summary>
		/// Bare text is checked against the remembered set. Otherwise the number is looked up in
		/// that text's array, which gives false for unknown text.
		/// </summary>
		public bool Contains(string freeNumber)
		{
			int nnum = -1;
            string snum = TzUtils.ExtractNumber(freeNumber, out nnum);
			if(nnum == -1)
				return m_emptyNumbers.ContainsKey( snum );

			return m_numbers.ContainsKey(snum) ? m_numbers[snum].Contains(nnum) : false;
		}
	}
}
