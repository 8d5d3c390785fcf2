using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Powerlifter.Formats.Syntax
{
    /// <summary>
    /// A list of patterns with helpers that build a Pattern and append it in one call. The
    /// inherited Add(Pattern) stays available alongside these overloads.
    /// </summary>
    public sealed class PatternList : List<Pattern>
    {
        #region internal constructors

        /// <summary>
        /// Initializes new instance of PatternList class.
        /// </summary>
        internal PatternList() : base(10)
        {
        }
        #endregion
        #region public methods

        /// <summary>
        /// Creates new pattern and adds it to lexer patterns.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex expression.</param>
        /// <returns>A pattern.</returns>
        /// <remarks>
        /// Created pattern is also added to Lexer patterns.
        /// </remarks>
        public Pattern Add(string name, string regex)
        {
            // If Pattern rejects a null name or regex, the exception is thrown before base.Add, so
            // the list is left unchanged. The pattern is returned so the caller can still set
            // SeekLengthFunc or add more states.
            Pattern op = new Pattern(name, regex);
            // Names are not checked for duplicates. Each call appends a new entry at the end.
            base.Add(op);
            return op;
        }

        /// <summary>
        /// Creates new pattern and adds it to lexer patterns.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex expression.</param>
        /// <param name="options">A regex options.</param>
        /// <returns>A pattern.</returns>
        /// <remarks>
        /// Created pattern is also added to Lexer patterns.
        /// </remarks>
        public Pattern Add(string name, string regex, RegexOptions options)
        {
            Pattern op = new Pattern(name, regex, options);
            base.Add(op);
            return op;
        }

        /// <summary>
        /// Creates new pattern and adds it to lexer patterns.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex expression.</param>
        /// <param name="inputState">An input state.</param>
        /// <param name="outputState">An output state.</param>
        /// <returns>A pattern.</returns>
        /// <remarks>
        /// Created pattern is also added to Lexer patterns.
        /// </remarks>
        public Pattern Add(string name, string regex, int inputState, int outputState)
        {
            // The new pattern starts with a single input-to-output state entry.
            Pattern op = new Pattern(name, regex, inputState, outputState);
            base.Add(op);
            return op;
        }

        /// <summary>
        /// Creates new pattern and adds it to lexer patterns.
        /// </summary>
        /// <param name="name">A pattern name.</param>
        /// <param name="regex">A regex expression.</param>
        /// <param name="inOutState">An input and output state.</param>
        /// <returns>A pattern.</returns>
        /// <remarks>
        /// Created pattern is also added to Lexer patterns.
        /// </remarks>
        public Pattern Add(string name, string regex, int inOutState)
        {
            // The same state is used for input and output. For example, inOutState 3 gives States
            // {3: 3}.
            Pattern op = new Pattern(name, regex, inOutState);
            base.Add(op);
            return op;
        }
        #endregion
    }
}
