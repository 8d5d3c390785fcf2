using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Powerlifter
{
    /// <summary>
    ///   Gathers string-related methods not included
    ///   in <see cref="System.String"/> and <see cref="System.Text.StringBuilder"/>
    ///   classes.
    /// </summary>
    public static class Strings
    {
        #region Properties

        public static bool IsEmpty(this string value) => string.IsNullOrWhiteSpace(value);

        #endregion

        
        #region Validations

        /// <summary>
        ///   Verifies if a string contains only numeric characters.
        /// </summary>
        /// <param name="value">String to verify if it's numeric</param>
        /// <returns></returns>
        public static bool IsNumeric(string value)
        {
            if (value == null || value.Length == 0)
                return false;

            foreach (char c in value)
            {
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        ///   Verifies if a string contains only letters characters.
        /// </summary>
        /// <param name="value">Sting value to verify</param>
        /// <returns></returns>
        public static bool IsLiteral(string value)
        {
            if (value == null || value.Length == 0)
                return false;

            foreach (char c in value)
            {
                if (!Char.IsLetter(c))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        ///   Verifies if a string only contains ASCII characters.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IsAscii(string text)
        {
            if (text == null || text.Length == 0)
                return true;

            foreach (byte val in Encoding.UTF8.GetBytes(text))
            {
                if (val > 127)
                    return false;
            }

            return true;
        }


        /// <summary>
        ///   Returns a string with an inverse character order as the string provided.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string Reverse(string source)
        {
            if (source == null)
                return null;

            char[] organica = source.ToCharArray();
            Array.Reverse(organica);
            return new string(organica);
        }

        #endregion


        #region Search

        /// <summary>
        ///   Returns the index of the first occurency of multiple string matches
        ///   in a string. Return -1 if no match found.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        public static int IndexOfAny(string source, params string[] search)
        {
            return IndexOfAny(source, search, false);
        }


        /// <summary>
        ///   Returns the index of the first occurency of multiple string matches
        ///   in a string. Return -1 if no match found.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="search"></param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        public static int IndexOfAny(string source, string[] search, bool ignoreCase)
        {
            foreach (string searchValue in search)
            {
                if (searchValue != null)
                {
                    int index = ignoreCase ?
                        source.IndexOf(searchValue, StringComparison.CurrentCultureIgnoreCase) :
                        source.IndexOf(searchValue);
                    if (index >= 0)
                    {
                        return index;
                    }
                }
            }
            return -1;
        }


        /// <summary>
        ///   Seek for a string within another string.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="search"></param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        public static bool Contains(string source, string search, bool ignoreCase)
        {
            if (source == null && search == null)
                return true;

            if (source == null || search == null)
                return false;

            if (ignoreCase)
            {
                return source.IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
            else
            {
                return source.Contains(search);
            }
        }


        /// <summary>
        ///   Seek for a string within another string.
        ///   The search is case-sensitive.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        public static bool Contains(string source, string search)
        {
            return Contains(source, search, false);
        }


        /// <summary>
        ///   Compares two strings.
        ///   Same as <see cref="string.Compare(string, string, bool)"/> but
        ///   provides more features.
        /// </summary>
        /// <param name="text1"></param>
        /// <param name="text2"></param>
        /// <param name="emptyAsNull"></param>
        /// <param name="ignoreCase"></param>
        /// <param name="normalizeWhitespaces"></param>
        /// <param name="removeDiacritics"></param>
        /// <returns></returns>
        public static bool IsSame(string text1, string text2, bool emptyAsNull,
            bool ignoreCase, bool normalizeWhitespaces, bool removeDiacritics)
        {
            if (emptyAsNull)
            {
                if (IsEmpty(text1)) text1 = null;
                if (IsEmpty(text2)) text2 = null;
            }

            if (text1 == null && text2 == null)
                return true;
            else if (text1 == null && text2 != null || text1 != null && text2 == null)
                return false;

            if (normalizeWhitespaces)
            {
                text1 = (WhitespacesToSpaces(text1, true) ?? string.Empty).Trim();
                text2 = (WhitespacesToSpaces(text2, true) ?? string.Empty).Trim();
            }

            if (text1.Length != text2.Length) return false;

            if (removeDiacritics)
            {
                text1 = RemoveDiacritics(text1);
                text2 = RemoveDiacritics(text2);
            }

            return string.Compare(text1, text2, ignoreCase) == 0;
        }


        /// <summary>
        ///   Copies the specified string for repeated me specified number of times.
        ///   Similar to the string * operator in python.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static string Replicate(string text, int count)
        {
            // Check count.
            if (count < 0)
                throw new ArgumentOutOfRangeException("count");

            if (count == 0 || text == null || text.Length == 0)
            {
                return string.Empty;
            }

            // Create the string builder with initial capacity.
            StringBuilder newText = new StringBuilder(text.Length * count);

            // Copy string for count.
            for (int index = 0; index < count; index++)
            {
                newText.Append(text);
            }

            // Return the new string.
            return newText.ToString();
        }

        #endregion


        #region String manipulation

        /// <summary>
        ///   Replace one or more chars in the specified string with another string.
        /// </summary>
        /// <param name="text">Text to replace chars</param>
        /// <param name="replace">String to use as replacement.</param>
        /// <param name="search">Chars to search.</param>
        /// <returns></returns>
        public static string ReplaceAny(string text, string replace, params char[] search)
        {
            if (text == null || text.Length == 0)
                return text;

            StringBuilder newStr = new StringBuilder(text.Length);

            foreach (char c in text)
            {
                if (search.Contains(c))
                {
                    newStr.Append(replace);
                    continue;
                }

                newStr.Append(c);
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Replace one or more chars in the specified string with another char.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="replace"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        public static string ReplaceAny(string text, char replace, params char[] search)
        {
            if (text == null || text.Length == 0)
                return text;

            return ReplaceAny(text, replace.ToString(), search);
        }


        /// <summary>
        ///   Pads the specified string on the left side with the specified padding character
        ///   to make the string an specific length.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="padChar"></param>
        /// <param name="totalLength"></param>
        /// <returns></returns>
        public static string PadLeft(string text, char padChar, int totalLength, bool keepEmpty)
        {
            if (keepEmpty && IsEmpty(text))
                return text;

            if (text != null && text.Length >= totalLength)
                return text;

            StringBuilder newStr = new StringBuilder();

            if (text == null || text.Length == 0)
            {
                // append heading.
                for (int index = 0; index < totalLength; index++)
                    newStr.Append(padChar);
            }
            else
            {
                // append heading.
                for (int index = text.Length; index < totalLength; index++)
                    newStr.Append(padChar);

                // append source string.
                newStr.Append(text);
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Pads the specified string on the left side with the specified padding character
        ///   to make the string an specific length.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="padChar"></param>
        /// <param name="totalLength"></param>
        /// <returns></returns>
        public static string PadLeft(string text, char padChar, int totalLength)
        {
            return PadLeft(text, padChar, totalLength, false);
        }


        /// <summary>
        ///   Pads the specified string on the right side with the specified padding character
        ///   to make the string an specific length.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="padChar"></param>
        /// <param name="totalLength"></param>
        /// <returns></returns>
        public static string PadRight(string text, char padChar, int totalLength, bool keepEmpty)
        {
            if (keepEmpty && IsEmpty(text))
                return text;

            if (text != null && text.Length >= totalLength)
                return text;

            StringBuilder newStr = new StringBuilder();

            if (text == null || text.Length == 0)
            {
                for (int index = 0; index < totalLength; index++)
                    newStr.Append(padChar);
            }
            else
            {
                // append source string.
                newStr.Append(text);

                // append trailing.
                for (int index = text.Length; index < totalLength; index++)
                    newStr.Append(padChar);
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Pads the specified string on the right side with the specified padding character
        ///   to make the string an specific length.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="padChar"></param>
        /// <param name="totalLength"></param>
        /// <returns></returns>
        public static string PadRight(string text, char padChar, int totalLength)
        {
            return PadRight(text, padChar, totalLength, false);
        }
        

        /// <summary>
        ///   Removes specified characters from the source string, starting from
        ///   the beginning.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="chars"></param>
        /// <returns></returns>
        public static string TrimLeft(string text, params char[] chars)
        {
            if (text == null)
                return null;

            return text.TrimStart(chars);
        }


        /// <summary>
        ///   Removes specified characters from the source string, starting from
        ///   the end.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="chars"></param>
        /// <returns></returns>
        public static string TrimRight(string text, params char[] chars)
        {
            if (text == null)
                return null;

            return text.TrimEnd(chars);
        }


        /// <summary>
        ///   Remove accentuations from string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemoveDiacritics(string text)
        {
            if (text == null || text.Length == 0)
                return text;

            StringBuilder newStr = new StringBuilder(text.Length);
            text = text.Normalize(NormalizationForm.FormD);

            for (int index = 0; index < text.Length; index++)
            {
                if (char.GetUnicodeCategory(text[index]) != UnicodeCategory.NonSpacingMark)
                    newStr.Append(text[index]);
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Capitalizes all words in a string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string CapitalizeWords(string text)
        {
            return CapitalizeWords(text, 0, false, null);
        }


        /// <summary>
        ///   Capitalizes all words in a string with various options.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="minWordSize"></param>
        /// <param name="disableDash"></param>
        /// <param name="excluded"></param>
        /// <returns></returns>
        public static string CapitalizeWords(string text, int minWordSize, bool disableDash, List<string> excluded)
        {
            if (text == null || text.Length == 0)
                return text;

            // Create string builders for new string creation and current word storage.
            StringBuilder newStr = new StringBuilder(text.Length);
            StringBuilder currentWord = new StringBuilder();
            bool toUpper = true;

            for (int index = 0; index < text.Length; index++)
            {
                char thisChar = text[index];

                if (Char.IsLetterOrDigit(thisChar))
                {
                    if (toUpper)
                    {
                        newStr.Append(Char.ToUpper(thisChar));
                        toUpper = false;
                    }
                    else
                    {
                        newStr.Append(Char.ToLower(thisChar));
                    }
                    
                    // Add char in current word.
                    currentWord.Append(thisChar);
                }
                else
                {
                    // Check if current word needs to be downcased due using word size or other exclusion options.
                    if (currentWord.Length > 0)
                    {
                        if (currentWord.Length < minWordSize
                            || (excluded != null && excluded.Contains(currentWord.ToString())))
                        {
                            // Downcase last word appended.
                            newStr.Remove(newStr.Length - currentWord.Length, currentWord.Length);
                            newStr.Append(currentWord);
                        }

                        // Clear current word.
                        currentWord.Length = 0;
                    }

                    newStr.Append(thisChar);
                    toUpper = !char.IsSymbol(thisChar) && (disableDash || char.GetUnicodeCategory(thisChar) != UnicodeCategory.DashPunctuation);
                }
            }

            // Check if current word needs to be downcased due using word size or other exclusion options.
            if (currentWord.Length > 0 &&
                (currentWord.Length < minWordSize || (excluded != null && excluded.Contains(currentWord.ToString()))))
            {
                // Downcase last work appended.
                newStr.Remove(newStr.Length - currentWord.Length, currentWord.Length);
                newStr.Append(currentWord);
            }

            return newStr.ToString();
        }

        #endregion

        #region Whitespace methods

        /// <summary>
        ///   Removes consecutive whitespaces repeated from string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string NormalizeWhitespaces(string text)
        {
            if (text == null || text.Length == 0)
                return text;

            StringBuilder newStr = new StringBuilder(text.Length);
            
            // Removes repetitive whitespaces.
            for (int index = 0; index < text.Length; index++)
            {
                char thisChar = text[index];

                if (index > 0 && Char.IsWhiteSpace(thisChar))
                {
                    if (thisChar != text[index - 1])
                        newStr.Append(thisChar);
                }
                else
                {
                    newStr.Append(thisChar);
                }
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Convert whitespaces into spaces.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string WhitespacesToSpaces(this string text, bool normalize)
        {
            if (text == null || text.Length == 0)
                return text;

            StringBuilder newStr = new StringBuilder(text.Length);

            if (normalize)
            {
                // Convert whitespaces into spaces.
                foreach (char thisChar in text)
                {
                    // Add space.
                    if (Char.IsWhiteSpace(thisChar))
                    {
                        if (newStr.Length == 0 || !Char.IsWhiteSpace(newStr[newStr.Length - 1]))
                            newStr.Append(' ');
                    }
                    else
                    {
                        newStr.Append(thisChar);
                    }
                }
            }
            else
            {
                foreach (char thisChar in text)
                    newStr.Append(Char.IsWhiteSpace(thisChar) ? ' ' : thisChar);
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Convert whitespaces into spaces.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string WhitespacesToSpaces(this string text)
        {
            return WhitespacesToSpaces(text, false);
        }


        /// <summary>
        ///   Removes whitespaces of a string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemoveWhitespaces(string text)
        {
            if (text == null || text.Length == 0)
                return text;

            StringBuilder newStr = new StringBuilder(text.Length);

            foreach (char thisChar in text)
            {
                if (!Char.IsWhiteSpace(thisChar))
                    newStr.Append(thisChar);
            }

            return newStr.ToString();
        }

        #endregion

        #region Extraction

        /// <summary>
        ///   Extracts a numeric value from a text. Example <c>^ extract_number('2,345.00 €')
        ///   ^ -> '2345.00'.</c>
        ///   Returns empty string if no occurrency.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ExtractNumber(string text)
        {
            return ExtractNumber(text, true);
        }


        /// <summary>
        ///   Extracts a numeric value from a text. Example <c>^ extract_number('2,345.00 €')
        ///   ^ -> '2345.00'.</c>
        ///   Returns empty string if no occurrency.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ExtractNumber(string text, bool allowMinus)
        {
            if (IsEmpty(text))
                return string.Empty;

            bool decimalSep = false;
            StringBuilder newStr = new StringBuilder();

            foreach (char thisChar in text)
            {
                if (char.IsDigit(thisChar) ||
                    (thisChar == ',') || (thisChar == '.') ||
                    (allowMinus && thisChar == '-' && newStr.Length == 0))
                {
                    // Only the last separator is kept as the decimal separator.
                    if (decimalSep && ((thisChar == ',') || (thisChar == '.')))
                        newStr.Remove(newStr.ToString().LastIndexOfAny(new[] { ',', '.' }), 1);

                    newStr.Append(thisChar);

                    // Marks the decimal separator.
                    if (!decimalSep && ((thisChar == ',') || (thisChar == '.')))
                        decimalSep = true;
                }
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Removes characters from a string.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="digits"></param>
        /// <param name="letters"></param>
        /// <returns></returns>
        public static string Remove(string text, bool digits, bool letters)
        {
            if (IsEmpty(text))
                return string.Empty;

            StringBuilder newStr = new StringBuilder();

            foreach (char thisChar in text)
            {
                if ((digits && char.IsDigit(thisChar)) ||
                    (letters && char.IsLetter(thisChar)))
                    continue;

                newStr.Append(thisChar);
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Removes all digits from a text.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemoveDigits(string text)
        {
            return Remove(text, true, false);
        }


        /// <summary>
        ///   Removes all literals from a text.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemoveLetters(string text)
        {
            return Remove(text, false, true);
        }


        /// <summary>
        ///   Extracts only digits and/or letters from a text.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="digits"></param>
        /// <param name="letters"></param>
        /// <returns></returns>
        public static string Extract(this string text, bool digits, bool letters)
        {
            if (IsEmpty(text))
                return string.Empty;

            StringBuilder newStr = new StringBuilder();

            foreach (char thisChar in text)
            {
                if ((digits && char.IsDigit(thisChar)) ||
                    (letters && char.IsLetter(thisChar)))
                {
                    newStr.Append(thisChar);
                }
            }

            return newStr.ToString();
        }


        /// <summary>
        ///   Extracts all digits from a text.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string ExtractDigits(this string text)
        {
            if (IsEmpty(text))
                return string.Empty;

            StringBuilder newStr = new StringBuilder();

            foreach (char thisChar in text)
            {
                if (char.IsDigit(thisChar))
                    newStr.Append(thisChar);
            }

            return newStr.ToString();
        }

        #endregion

        #region Indexing

        /// <summary>
        ///   Returns the index of the first digit character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public static int IndexOfDigit(string text, int startIndex, int endIndex)
        {
            if (text == null || text.Length == 0)
                return -1;

            for (int index = startIndex; index <= endIndex; index++)
            {
                if (char.IsDigit(text[index]))
                    return index;					
            }

            return -1;
        }

        
        /// <summary>
        ///   Returns the index of the first digit character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        public static int IndexOfDigit(string text, int startIndex)
        {
            if (text == null || text.Length == 0)
                return -1;

            return IndexOfDigit(text, startIndex, text.Length - 1);
        }


        /// <summary>
        ///   Returns the index of the first digit character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int IndexOfDigit(string text)
        {
            if (text == null || text.Length == 0)
                return -1;

            return IndexOfDigit(text, 0, text.Length - 1);
        }


        /// <summary>
        ///   Returns the index of the first letter character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public static int IndexOfLetter(string text, int startIndex, int endIndex, bool testLowerCase = false,
            bool testUpperCase = false)
        {
            if (text == null || text.Length == 0)
                return -1;

            for (int index = startIndex; index <= endIndex; index++)
            {
                var letter = text[index];
                if (char.IsLetter(letter))
                {
                    if (testLowerCase && !char.IsLower(letter))
                        continue;
                    if (testUpperCase && !char.IsUpper(letter))
                        continue;

                    return index;
                }
            }

            return -1;
        }


        /// <summary>
        ///   Returns the index of the first letter character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        public static int IndexOfLetter(string text, int startIndex,
            bool testLowerCase = false, bool testUpperCase = false)
        {
            if (text == null || text.Length == 0)
                return -1;

            return IndexOfLetter(text, startIndex, text.Length - 1, testLowerCase, testUpperCase);
        }


        /// <summary>
        ///   Returns the index of the first letter character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int IndexOfLetter(string text, bool testLowerCase = false, bool testUpperCase = false)
        {
            if (text == null || text.Length == 0)
                return -1;

            return IndexOfLetter(text, 0, text.Length - 1, testLowerCase, testUpperCase);
        }


        /// <summary>
        ///   Returns the index of the first whitespace character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public static int IndexOfWhitespace(this string text, int startIndex, int endIndex)
        {
            if (text == null || text.Length == 0)
                return -1;

            for (int index = startIndex; index <= endIndex; index++)
            {
                if (char.IsWhiteSpace(text[index]))
                    return index;					
            }

            return -1;
        }


        /// <summary>
        ///   Returns the index of the first whitespace character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="AStartIndex"></param>
        /// <returns></returns>
        public static int IndexOfWhitespace(this string text, int AStartIndex)
        {
            if (text == null || text.Length == 0)
                return -1;

            return IndexOfWhitespace(text, AStartIndex, text.Length - 1);
        }

        /// <summary>
        ///   Returns the index of the first whitespace character found in the string, 
        ///   starting from the specified position. Returns -1 if not found.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int IndexOfWhitespace(this string text)
        {
            if (text == null || text.Length == 0)
                return -1;

            return IndexOfWhitespace(text, 0, text.Length - 1);
        }

        #endregion

        #region Other

        /// <summary>
        ///   Transforms a large text into a short paragraph, ending with three dots.
        /// </summary>
        /// <param name="longText"></param>
        /// <param name="maxLength">Maximum desired lenght for text.</param>
        /// <returns></returns>
        public static string MakeShortText(string longText, int maxLength)
        {
            if (maxLength < 3)
                throw new ArgumentOutOfRangeException("maxLength", "Max length must be at least 3!");

            if (IsEmpty(longText))
                return string.Empty;

            if (longText.Length <= maxLength)
                return longText;

            return longText.Substring(0, maxLength - 3) + "...";
        }


        /// <summary>
        ///   Truncates a string with specified length.
        /// </summary>
        /// <param name="longText"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string TruncateText(string longText, int maxLength)
        {
            if (IsEmpty(longText))
                return string.Empty;

            if (longText.Length <= maxLength)
                return longText;

            return longText.Substring(0, maxLength);
        }


        /// <summary>
        ///   Removes control characters from a text, excluding tabs,
        ///   carriage returns and newline characters.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemoveControlCharacters(string text)
        {
            if (text == null || text.Length == 0)
                return text;

            StringBuilder newStr = new StringBuilder(text.Length);

            foreach (char thisChar in text)
            {
                if (thisChar == '\t' || thisChar == '\n' || thisChar == '\r' || !char.IsControl(thisChar))
                    newStr.Append(thisChar);
            }

            return newStr.ToString();
        }


        public static string RemoveByteOrderMark(string text)
        {
            if (text == null || text.Length == 0)
                return text;

            if (text[0] == '\uFEFF' || text[0] == '\uFFFE')
                return text.Remove(0, 1);

            return text;
        }


        public static string IndentLines(string text, char indentChar, int indentCount)
        {
            if (text == null)
                return null;

            StringBuilder result = new StringBuilder(text.Length);
            
            using (StringReader reader = new StringReader(text))
            {
                string line = null;
                var indent = new string(indentChar, indentCount);

                while ((line = reader.ReadLine()) != null)
                {
                    result.Append(indent);
                    result.AppendLine(line);
                }
            }
            
            return result.ToString();
        }


        /// <summary>
        ///   Indents all lines in a text with spaces.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="indentCount"></param>
        /// <returns></returns>
        public static string IndentLinesWithSpaces(string text, int indentCount)
        {
            return IndentLines(text, ' ', indentCount);
        }


        /// <summary>
        ///   Indents all lines in a text with tab spaces.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="indentCount"></param>
        /// <returns></returns>
        public static string IndentLinesWithTabs(string text, int indentCount)
        {
            return IndentLines(text, '\t', indentCount);
        }

        
        /// <summary>
        ///   Joins various values together, generating a string. All nulls and empties
        ///   are merged into one only.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="delimiter"></param>
        /// <returns></returns>
        public static string Join<T>(T[] values, string delimiter)
        {
            if (values == null || values.Length == 0)
                return null;

            StringBuilder sb = new StringBuilder();

            foreach (var value in values)
            {
                if (DbUtils.IsValueNull(value))
                    continue;

                if (sb.Length > 0 && delimiter != null)
                    sb.Append(delimiter);
                
                sb.Append(value.ToString());
            }

            return sb.ToString();
        }


        /// <summary>
        ///   Joins various values together, generating a string. All nulls and empties
        ///   are merged into one only.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="delimiter"></param>
        /// <returns></returns>
        public static string Join(object[] values, string delimiter)
        {
            return Join<object>(values, delimiter);
        }


        /// <summary>
        ///   Joins various values together, generating a string. All nulls and empties
        ///   are merged into one only. Values are separated by comma.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static string Join<T>(params T[] values)
        {
            return Join(values, ", ");
        }


        /// <summary>
        ///   Joins various values together, generating a string. All nulls and empties
        ///   are merged into one only. Values are separated by comma.
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static string Join(params object[] values)
        {
            return Join<object>(values, ", ");
        }

        
        /// <summary>
        ///   Returns the value if it is not empty, otherwise null.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ValueOrNull(this string value)
        {
            if (!IsEmpty(value))
                return value;

            return null;
        }


        /// <summary>
        ///   Transforms a wildcard (like SQL or IBExpert) into a regex expression.
        /// </summary>
        /// <param name="wildcard"></param>
        /// <param name="contains"></param>
        /// <returns></returns>
        public static Regex WildcardToRegex(string wildcard, bool contains)
        {
            return WildcardToRegex(wildcard, !contains, !contains);
        }


        /// <summary>
        ///   Transforms a wildcard (like SQL or IBExpert) into a regex expression.
        /// </summary>
        /// <param name="wildcard"></param>
        /// <returns></returns>
        public static Regex WildcardToRegex(string wildcard, bool startsWith, bool endsWith)
        {
            var regex = new System.Text.StringBuilder();

            if (startsWith)
                regex.Append('^');

            foreach (char c in wildcard)
            {
                switch (c)
                {
                    case '*':
                        regex.Append(".");
                        break;
                    case '?':
                        regex.Append(".");
                        continue;
                    default:
                        if (!char.IsLetterOrDigit(c))
                            regex.Append('\\');
                        break;
                }

                regex.Append(c);
            }

            if (endsWith)
                regex.Append('$');

            return new Regex(regex.ToString(), RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
        }
        

        #endregion
    }
}
