/*
 * Validates culture names and expands placeholders in text. IsValidCultureName runs a quick shape
 * check on the dash-separated parts before asking CultureInfo to resolve the name. TranslateText
 * uses the shared compiled regex rxTranslate to find each placeholder. It copies the text between
 * matches unchanged and replaces each match with the Messages resource of the same name.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Powerlifter.Properties;

namespace Powerlifter
{
    /// <summary>
    /// Utilitari pentru Internationalism.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Evalueaza un nume de cultura.<see href="http://www.microsoft.com/globaldev/nlsweb/"/>.
        /// </summary>
        /// <param name="cultureName">Numele culturii (ex: "ro-RO").</param>
        /// <returns>True daca numele culturii e valid, altfel false.</returns>
        public static bool IsValidCultureName(string cultureName)
        {
            if (Strings.IsEmpty(cultureName) || (cultureName.Length < 2))
            {
                return false;
            }
            string[] cultureParts = cultureName.Split('-');
            // At most three parts are allowed; the first needs 2 or 3 characters and the last at
            // most 3. For example, "ro-RO" passes, while "zh-Hant" fails because its last part has
            // 4 characters.
            if ((cultureParts.Length > 3) || (cultureParts[0].Length < 2) ||
                (cultureParts[0].Length > 3) || (cultureParts[cultureParts.Length - 1].Length > 3))
            {
                return false;
            }
            // An unknown name makes GetCultureInfo throw an exception derived from
            // ArgumentException, which is turned into false.
            try
            {
                return (CultureInfo.GetCultureInfo(cultureName) != null);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Traducerea textului curent.
        /// </summary>
        /// <param name="text">Textul ce trebuie tradus.</param>
        /// <returns>Textul tradus dupa formatul ${constant}, unde constant e o resursa din <see cref="Messages"/>.</returns>
        public static string TranslateText(string text)
        {
            if (Strings.IsEmpty(text))
            {
                return text;
            }
            Match currMatch = rxTranslate.Match(text);
            if (!currMatch.Success)
            {
                return text;
            }
            Match lastMatch = null;
            StringBuilder result = new StringBuilder();
            while (currMatch.Success)
            {
                if (currMatch.Index > 0)
                {
                    // Copies the literal gap between the end of the previous match (or 0) and this
                    // match. For "a ${X} b", the first match starts at 2, so "a " is copied.
                    int lastIndex = (lastMatch != null) ? (lastMatch.Index + lastMatch.Length) : 0;
                    if ((currMatch.Index - lastIndex) > 0)
                    {
                        result.Append(text.Substring(lastIndex, currMatch.Index - lastIndex));
                    }
                }
                // A missing or empty resource drops the placeholder from the output entirely.
                string constVal = Messages.ResourceManager.GetString(currMatch.Groups["constant"].Value); ;

                if ((constVal != null) && (constVal.Length > 0))
                {
                    result.Append(constVal);
                }
                Match nextMatch = currMatch.NextMatch();
                if (!nextMatch.Success)
                {
                    // After the last match, the rest of the text is appended and the loop ends.
                    result.Append(text.Substring(currMatch.Index + currMatch.Length));
                    break;
                }
                lastMatch = currMatch;
                currMatch = nextMatch;
            }
            return result.ToString();
        }

        /// <summary>
        /// The braces are optional, so "$Name" matches as well as "${Name}".
        /// </summary>
        private static readonly Regex rxTranslate = new Regex(@"\$\{?(?<constant>[\w\d]+)\}?",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
    }
}
