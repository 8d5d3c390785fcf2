using System;
using System.Text;

namespace Powerlifter
{
    /// <summary>
    /// Functii utilitate pentru Javascript.
    /// </summary>
    public static class JsUtils
    {
        /// <summary>
        /// Converteste textul JScript.
        /// </summary>
        /// <param name="text">Textul ce va  convertit.</param>
        /// <returns>Textul convertit in  JS.</returns>
        public static string HandleText(string text)
        {
            if (Strings.IsEmpty(text))
            {
                return text;
            }
            return HandleBuffer(new StringBuilder(text)).ToString();
        }
        
        public static StringBuilder HandleBuffer(StringBuilder text)
        {
            text.Replace("\\", "\\\\");
            text.Replace("\"", "\\\"");
            text.Replace("'", "\\'");
            text.Replace("\r", "\\r");
            text.Replace("\n", "\\n");
            return text;
        }
    }
}
