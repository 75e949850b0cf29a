/*
 * Holds one token's text, set once at construction and read through Value.
 */
namespace IxtaVik
{
    public class Token
    {
        public Token(string szValue)
        {
            m_szValue = szValue;
        }

        public string Value
        {
            get { return m_szValue; }
        }

        private string m_szValue;
    }
}
