/*
 * Callback that computes a token's length from a pattern and its regular-expression match.
 */
using System.Text.RegularExpressions;

namespace Powerlifter.Formats.Syntax
{
	public delegate int TokenSeekLengthDelegate(Pattern pattern, Match match);
}
