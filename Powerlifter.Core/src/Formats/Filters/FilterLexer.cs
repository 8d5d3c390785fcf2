using System;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;
using System.Text;
using Powerlifter.Formats.Syntax;

namespace Powerlifter.Formats.Filters
{
	/// <summary>
	/// Tokenizes filter expressions. A function call switches to a separate state, so inside it ')'
	/// ends the call and ',' separates arguments.
	/// </summary>
	public class FilterLexer : Lexer
	{
		private const int STATE_DEFAULT = 1;
		private const int STATE_FUNCTION = 2;
		/// <summary>Initializes a new instance of the Lexer class with specified string as input.</summary>
		/// <param name="source">The string to parse.</param>
		public FilterLexer(string source) : base(source) { }
		/// <summary>Initializes a new instance of the Lexer class with specified reader as input.</summary>
		/// <param name="reader">The TextReader to read from.</param>
		public FilterLexer(TextReader reader) : base(reader) { }
		/// <summary>Initializes a new instance of the Lexer class with specified stream as input.</summary>
		/// <param name="stream">The stream to read from.</param>
		/// <param name="encoding">The encoding to use.</param>
		public FilterLexer(Stream stream, Encoding encoding) : base(stream, encoding) { }
		/// <summary>Initializes a new instance of the Lexer class with specified file as input.</summary>
		/// <param name="fileName">The name of the file to read from.</param>
		/// <param name="encoding">The encoding to use.</param>
		public FilterLexer(string fileName, Encoding encoding) : base(fileName, encoding) { }

		#region InitializeDefaults
		/// <summary>Sets the default patterns.</summary>
		protected override void InitializeDefaults()
		{
			base.InitializeDefaults();

			DefaultState = STATE_DEFAULT;
			Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

			Pattern p;
			// A quote inside a string is written doubled or backslash-escaped. Singleline lets the
			// body span lines.
			p = Patterns.Add("String", @"(\')((\'\')|(\\\')|((?!\').))*(\')");
			p.States.Add(STATE_DEFAULT, STATE_DEFAULT);
			p.States.Add(STATE_FUNCTION, STATE_FUNCTION);

			// This only applies outside function calls. The lookarounds stop ORDER or ANDROID from
			// yielding a keyword, and IgnoreCase lets 'and' match.
			Patterns.Add("Condition", @"(?<!\w)(AND|OR)(?!\w)", STATE_DEFAULT);

			// No letter, digit or dot may touch either end, so x1 and 1.2.3 give no number. A
			// minus right after a word character or digit is not taken as a sign.
			p = Patterns.Add("Number", @"(?<![\w\d\.])\-?(\d+(\.\d+)?|\.\d+)(?![\w\d\.])");
			p.States.Add(STATE_DEFAULT, STATE_DEFAULT);
			p.States.Add(STATE_FUNCTION, STATE_FUNCTION);

			// Alternation takes the first alternative that matches, so longer forms come first:
			// NOT LIKE before LIKE, IS NOT before IS, and <> and <= before <.
			p = Patterns.Add("Operator", @"((?<!\w)(NOT\s+LIKE|LIKE|IS\s+NOT|IS)(?!\w))|\<\>|\<=|\>=|!=|\+|\-|=|\*|/|\<|\>|\||&|\^|~");
			p.States.Add(STATE_DEFAULT, STATE_DEFAULT);
			p.States.Add(STATE_FUNCTION, STATE_FUNCTION);

			Patterns.Add("FunctionStart", @"(?<![\w\d_\.])(?<name>[\w\d_\.]+)(?![\w\d_\.])\s*\(", STATE_DEFAULT, STATE_FUNCTION);
			// Both this and GroupEnd match ')'. The current state decides which one applies.
			Patterns.Add("FunctionEnd", @"\)", STATE_FUNCTION, STATE_DEFAULT);

			p = Patterns.Add("Field", @"(?<![\w\d_\.])[\w_][\w\d_\.]+(?![\w\d_\.])");
			p.States.Add(STATE_DEFAULT, STATE_DEFAULT);
			p.States.Add(STATE_FUNCTION, STATE_FUNCTION);

			// Commas are only delimiters inside a function call.
			Patterns.Add("Delimiter", @",", STATE_FUNCTION);

			Patterns.Add("GroupStart", @"\(", STATE_DEFAULT);
			Patterns.Add("GroupEnd", @"\)", STATE_DEFAULT);

			// Any single non-whitespace character, in either state, leaving the state unchanged.
			p = Patterns.Add("Unknown", @"[^\s]");
			p.States.Add(STATE_DEFAULT, STATE_DEFAULT);
			p.States.Add(STATE_FUNCTION, STATE_FUNCTION);
		}
		#endregion
	}
}
