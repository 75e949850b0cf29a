/*
 * Splits an expression into tokens with a regex built from the operator set for the given
 * expression type. The constructor then cleans the pieces once: it drops empty strings and folds a
 * unary minus into the operand after it. TokenEnumerator walks the finished array and yields a new
 * Token for each element.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Linq;

namespace IxtaVik
{
    public class Tokenizer : IEnumerable
    {
        private ExpressionTypePolish m_exType;
        private string m_szExpression;
        private string[] m_strarrTokens;
        private Regex m_RegEx;

        public Tokenizer(string szExpression) : this(szExpression, ExpressionTypePolish.ET_ARITHMETIC) { }

        public Tokenizer(string szExpression, ExpressionTypePolish exType)
        {
            m_szExpression = szExpression;
            m_exType = exType;
            // The pattern depends on m_exType, so the type must be assigned first; the same regex
            // splits the text and tests tokens as operators below.
            m_RegEx = new Regex(OperatorHelper.GetOperatorsRegEx(m_exType));

            m_strarrTokens = SplitExpression(szExpression);
            for (int i = 0; i < m_strarrTokens.Length; i++)
            {
                if (m_strarrTokens[i] == string.Empty)
                {
                    // ToArray runs the filter at once, so the lambda sees the current i.
                    m_strarrTokens = m_strarrTokens.Where((val, idx) => idx != i).ToArray();
                    // Step back so the element that shifted into slot i is checked on the next
                    // pass.
                    i--;
                }
                else if (m_strarrTokens[i] == "-" && i < m_strarrTokens.Length - 1 && !m_RegEx.IsMatch(m_strarrTokens[i + 1]))
                {
                    // A minus is unary when it starts the list or its previous token contains an
                    // operator match, since IsMatch searches anywhere in the token. Example:
                    // ["5","*","-","2"] becomes ["5","*","-2"], while ["5","-","2"] stays
                    // unchanged.
                    if (i == 0 || m_RegEx.IsMatch(m_strarrTokens[i - 1]))
                    {
                        m_strarrTokens[i + 1] = m_strarrTokens[i] + m_strarrTokens[i + 1];
                        // There is no step back here, so the loop moves past slot i, which now
                        // holds the merged operand.
                        m_strarrTokens = m_strarrTokens.Where((val, idx) => idx != i).ToArray();
                    }
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new TokenEnumerator(m_strarrTokens);
        }

        public string[] SplitExpression(string szExpression)
        {
            return (m_RegEx.Split(szExpression));
        }
    }

    // this class implements IEnumerator interface and it is
    // used directly by the Tokenizer class.
    public class TokenEnumerator : IEnumerator
    {
        private Token m_Token;
        private int m_nIdx;
        private string[] m_strarrTokens;

        public TokenEnumerator(string[] strarrTokens)
        {
            m_strarrTokens = strarrTokens;
            this.Reset();
        }

        /// <summary>
        /// Returns null before the first MoveNext, and Reset leaves the last token in place.
        /// </summary>
        public object Current
        {
            get { return (m_Token); }
        }

        public bool MoveNext()
        {
            if (m_nIdx >= m_strarrTokens.Length)
            {
                return false;
            }

            m_Token = new Token(m_strarrTokens[m_nIdx]);
            m_nIdx++;
            return true;
        }

        public void Reset()
        {
            m_nIdx = 0;
        }
    } // TokenEnumerator

    public class RPN_Exception : ApplicationException
    {
        public RPN_Exception()
        {
        }

        public RPN_Exception(string szMessage) : base(szMessage)
        {
        }

        public RPN_Exception(string szMessage, Exception innerException) : base(szMessage, innerException)
        {
        }
    }
}
