using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Powerlifter.Formats.Syntax
{
    /// <summary>
    /// Describes one lexer rule: a name, the regex as source text, its options and a map from input
    /// state to output state. The regex is stored as text and is not compiled here.
    /// </summary>
    public class Pattern
    {
        #region private field

        string m_Regex;
        string m_Name;
        RegexOptions m_Options;
        /// <summary>
        /// Keyed by input state, so each input state maps to exactly one output state, kept in
        /// ascending key order.
        /// </summary>
        SortedDictionary<int, int> m_States;
        TokenSeekLengthDelegate m_SeekLengthFunc;
        #endregion
        #region public properties

        /// <summary>
        /// Gets or sets a regex expression which is used to match current pattern.
        /// </summary>
        public string Regex
        {
            get
            {
                return m_Regex;
            }
            set
            {
                // Null is rejected, but an empty string is accepted.
                if(value == null)
                {
                    throw new ArgumentNullException("value");
                }
                
                m_Regex = value;
            }
        }

        /// <summary>
        /// Gets or sets a pattern name.
        /// </summary>
        /// <remarks>
        /// Resulting token will have same value as name of matched pattern.
        /// </remarks>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                if(value == null)
                {
                    throw new ArgumentNullException("value");
                }
                m_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets regex options.
        /// </summary>
        /// <remarks>
        /// Lexer has global regular expression options, you can change them and they
        /// will be combined with options defined here for given pattern.
        /// </remarks>
        public RegexOptions Options
        {
            get
            {
                return m_Options;
            }
            set
            {
                m_Options = value;
            }
        }

        /// <summary>
        /// Gets states.
        /// </summary>
        public SortedDictionary<int, int> States
        {
            // The live dictionary is returned, so callers add states to it directly. Adding an
            // input state that is already present throws ArgumentException.
            get
            {
                return m_States;
            }
        }

        /// <summary>
        /// Gets or sets a function which is used for calculating resulting match seek length.
        /// </summary>
        public TokenSeekLengthDelegate SeekLengthFunc
        {
            get
            {
                return m_SeekLengthFunc;
            }
            set
            {
                m_SeekLengthFunc = value;
            }
        }
        #endregion
        #region constructors

        /// <summary>
        /// Initializes new instance of Pattern class.
        /// </summary>
        Pattern()
        {
            // Every public constructor chains here, so States is never null and Options start as
            // None.
            m_States = new SortedDictionary<int, int>();
            m_Options = RegexOptions.None;
        }

        /// <summary>
        /// Initializes new instance of Pattern class.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex expression.</param>
        public Pattern(string name, string regex) : this()
        {
            if(name == null)
            {
                throw new ArgumentNullException("name");
            }
            
            if(regex == null)
            {
                throw new ArgumentNullException("regex");
            }
            
            m_Name = name;
            m_Regex = regex;
        }

        /// <summary>
        /// Initializes new instance of Pattern class.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex expression.</param>
        /// <param name="options">A regular expression options.</param>
        public Pattern(string name, string regex, RegexOptions options) : this(name, regex)
        {
            // Runs after this(name, regex), so it replaces the None set by the parameterless
            // constructor.
            m_Options = options;
        }

        /// <summary>
        /// Initializes new instance of Pattern class.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex pattern.</param>
        /// <param name="inputState">An input state.</param>
        /// <param name="outputState">A output state.</param>
        public Pattern(string name, string regex, int inputState, int outputState) : this(name, regex)
        {
            // The dictionary is new at this point, so this Add cannot hit a duplicate key.
            m_States.Add(inputState, outputState);
        }

        /// <summary>
        /// Initializes new instance of Pattern class.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex expression.</param>
        /// <param name="inOutState">A input and output state.</param>
        public Pattern(string name, string regex, int inOutState) : this(name, regex, inOutState, inOutState)
        {
        }
        #endregion
        #region public methods

        /// <summary>
        /// Returns pattern name with regex expression.
        /// </summary>
        /// <returns>A pattern name followed by '->' and regex expression.</returns>
        public override string ToString()
        {
            return m_Name + " -> " + m_Regex;
        }
        #endregion
    }
}
