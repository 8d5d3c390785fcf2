using System;
using System.Text;

namespace Powerlifter
{
    /// <summary>
    /// Utilitate HTML.
    /// </summary>
    public static class HtmlUtils
    {
        /// <summary>
        /// Converteste textul simplu in text HTML.
        /// </summary>
        /// <param name="text">Textul de convertit.</param>
        /// <returns>Textul HTML.</returns>
        public static string TextToHtml(string text)
        {
            if (Strings.IsEmpty(text))
            {
                return text;
            }
            int startIndex = text.IndexOf('<');
            int searchIndex = Math.Min(startIndex + 2, text.Length);
            int endIndex = text.IndexOf("</", searchIndex);
            if (endIndex < 0)
            {
                endIndex = text.IndexOf("/>", searchIndex);
            }
            // Text with a '<' followed by a letter and a later "</" or "/>" is treated as HTML and
            // returned unchanged. When both indexes are found, endIndex >= startIndex + 2, so
            // text[startIndex + 1] stays in range.
            if ((startIndex >= 0) && (endIndex >= 0) && char.IsLetter(text[startIndex + 1]))
            {
                return text;
            }

            StringBuilder stringBuilder = new StringBuilder(text);
            stringBuilder.Replace("\t", Strings.Replicate("&nbsp;", 4));
            // Four spaces become "&nbsp; &nbsp; ".
            stringBuilder.Replace("  ", "&nbsp; ");
            // Angle brackets are escaped before newlines become "<br />", so the inserted tags
            // stay unescaped.
            stringBuilder.Replace("<", "&lt;");
            stringBuilder.Replace(">", "&gt;");
            stringBuilder.Replace("\"", "&quot;");
            // CRLF is folded first so that it yields one break, not two.
            stringBuilder.Replace("\r\n", "\n");
            stringBuilder.Replace("\r", "\n");
            stringBuilder.Replace("\n", "<br />");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Assures that a HTML value is not more than a simple space.
        /// </summary>
        /// <param name="html">The HTML value to handle.</param>
        /// <returns>HTML with and non-empty value.</returns>
        public static string HandleEmptyHtml(object html)
        {
            if ((html == null) || Strings.IsEmpty(html.ToString()))
            {
                return "&nbsp;";
            }
            return html.ToString();
        }

        /// <summary>
        /// Converts a text to a value that can be included in the HTML textarea tag,
        /// so that it preserves spaces and line-ends.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <returns>The converted text.</returns>
        public static string TextAreaValueToHtml(string text)
        {
            // Null or empty input becomes "&nbsp;" before the replacements run.
            StringBuilder stringBuilder = new StringBuilder(HandleEmptyHtml(text));
            stringBuilder.Replace("  ", "&nbsp;&nbsp;");
            stringBuilder.Replace("\r\n", "\n");
            stringBuilder.Replace("\n", "<br />");
            stringBuilder.Replace("\t", "&nbsp;&nbsp;&nbsp;");
            return stringBuilder.ToString();
        }
    }
}
