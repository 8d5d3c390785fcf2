/*
 * Holds the result of one lexer step: the pattern name, the regex that matched, its Match, and how
 * far the lexer advanced.
 */
using System.Text.RegularExpressions;

namespace Powerlifter.Formats.Syntax
{
    public class Token
    {
        private string m_Name;
        private Regex m_Regex;
        private Match m_Match;
        private int m_SeekLength;
        
        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public Regex Regex
        {
            get
            {
                return m_Regex;
            }
        }

        public Match Match
        {
            get
            {
                return m_Match;
            }
        }

        /// <summary>
        /// Value, Index and Length describe the matched text itself.
        /// </summary>
        public string Value
        {
            get
            {
                return m_Match.Value;
            }
        }

        public int Index
        {
            get
            {
                return m_Match.Index;
            }
        }

        public int Length
        {
            get
            {
                return m_Match.Length;
            }
        }

        /// <summary>
        /// Gets seek length of match.
        /// </summary>
        public int SeekLength
        {
            get
            {
                return m_SeekLength;
            }
        }

        /// <summary>
        /// Created by Lexer.NextToken, or by derived types.
        /// </summary>
        protected internal Token(string name, Regex rx, Match match, int seekLength)
        {
            m_Name = name;
            m_Regex = rx;
            m_Match = match;
            m_SeekLength = seekLength;
        }

        public override string ToString()
        {
            return m_Name + " -> " + m_Match.Value;
        }
    }
}
