using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Powerlifter
{
    /// <summary>
    ///   Gathers methods to manage internet URLs.
    /// </summary>
    public static class Urls
    {
        #region URL assistance

        /// <summary>
        ///   Verify if URL is well formed.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool IsUrlValid(string url)
        {
            Uri uri = null;
            // Only absolute URLs pass, so a relative path returns false.
            return Uri.TryCreate(url, UriKind.Absolute, out uri);
        }


        /// <summary>
        ///   Verify if all URLs in a list are well formed.
        /// </summary>
        /// <param name="urlList"></param>
        /// <returns></returns>
        public static bool IsUrlsValid(string urlList)
        {
            return IsUrlsValid(urlList, "http://");
        }


        /// <summary>
        ///   Verify if all URLs in a list are well formed.
        /// </summary>
        /// <param name="urlList"></param>
        /// <param name="defaultProtocol"></param>
        /// <returns></returns>
        public static bool IsUrlsValid(string urlList, string defaultProtocol)
        {
            try
            {
                if (Strings.IsEmpty(urlList))
                    return false;

                Uri uri = null;

                // A list holding only delimiters yields no entries, so the method returns true.
                foreach (string url in urlList.Split(new char[] { ';', ',', '\r', '\n', ' ', '\t' },
                    StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Strings.IsEmpty(url))
                        continue;

                    string urlTemp = url.Trim();

                    // Each entry is tried as written, then with the default protocol prefixed. A
                    // single entry that fails both makes the whole list invalid.
                    if (!Uri.TryCreate(urlTemp, UriKind.Absolute, out uri) &&
                        !Uri.TryCreate(defaultProtocol + urlTemp, UriKind.Absolute, out uri))
                        return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        ///   Make up to a valid range of URLs from a text list.
        /// </summary>
        /// <param name="urlList"></param>
        /// <returns></returns>
        public static UriEx[] ParseUrlList(string urlList)
        {
            // These defaults match IsUrlsValid, so a list that passes validation splits the same
            // way here.
            return ParseUrlList(urlList, "http://", new char[] { ';', ',', '\r', '\n', ' ', '\t' });
        }


        /// <summary>
        ///   Parses an URL list, excluding invalid urls.
        /// </summary>
        /// <param name="urlList"></param>
        /// <returns></returns>
        public static UriEx[] ParseUrlList(string urlList, string defaultProtocol, char[] delimiters)
        {
            if (Strings.IsEmpty(urlList))
                return new UriEx[] { };

            List<UriEx> urls = new List<UriEx>();

            foreach (string url in urlList.Split(delimiters, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Strings.IsEmpty(url))
                    continue;

                // Trimming matters when custom delimiters leave surrounding whitespace in an
                // entry.
                string urlTemp = url.Trim();

                // Entries that fail parsing are dropped silently. Order and duplicates are kept,
                // and the stored text is the trimmed entry or its prefixed form.
                try
                {
                    Uri uri = null;
                    if (Uri.TryCreate(urlTemp, UriKind.Absolute, out uri))
                    {
                        urls.Add(new UriEx(urlTemp));
                    }
                    else if (Uri.TryCreate(defaultProtocol + urlTemp, UriKind.Absolute, out uri))
                    {
                        urls.Add(new UriEx(defaultProtocol + urlTemp));
                    }
                }
                catch
                {
                }
            }

            return urls.ToArray();
        }


        /// <summary>
        ///   Converts plain text into URL-safe text.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string TextToUrl(string text)
        {
            if (Strings.IsEmpty(text))
                return string.Empty;

            // Remove accents.
            text = Strings.RemoveDiacritics(text);

            StringBuilder sb = new StringBuilder(text.Length);

            string safeChars = "abcdefghijklmnopqrstuvwxyz0123456789";

            char currentChar;
            // Each run of unsafe characters becomes one dash, and no dash is written before the
            // first safe character. For example, "Hello, World!" becomes "hello-world". If the
            // text has no letters or digits, the result is empty.
            foreach (char thisChar in text)
            {
                currentChar = char.ToLower(thisChar);
                if (safeChars.IndexOf(currentChar.ToString(), StringComparison.Ordinal) < 0)
                {
                    if (sb.Length > 0)
                    {
                        if (sb[sb.Length - 1] != '-')
                            sb.Append('-');
                    }
                }
                else
                {
                    sb.Append(currentChar);
                }
            }

            // Removes last dash.
            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '-')
                    sb.Length = sb.Length - 1;
            }

            return sb.ToString();
        }

        #endregion


        #region URL build

        /// <summary>
        ///   Appends urls generating one valid url.
        ///   Uri instances are automatically converted as well as paths.
        /// </summary>
        /// <param name="urls"></param>
        /// <returns></returns>
        public static string MakeUrl(params string[] urls)
        {
            if (urls == null || urls.Length == 0)
                return string.Empty;

            Uri uri = null;

            foreach (string path in urls)
            {
                if (Strings.IsEmpty(path))
                    continue;

                string url = path;

                // A trailing slash keeps this segment when the next one is resolved against it.
                // Without it, relative resolution replaces the last segment instead of appending.
                // Paths ending in "/", holding a query, or whose last segment has a dot are left
                // as they are.
                if (!path.EndsWith(@"/") && !Strings.Contains(path, "?") && !Strings.Contains(path, "&"))
                {
                    string[] parts = path.Split('/');
                    if (!Strings.Contains(parts[parts.Length - 1], "."))
                    {
                        if (!path.ToLower().StartsWith("http") || parts.Length > 3)
                            url += @"/";
                    }
                }

                if (uri == null)
                {
                    uri = new Uri(url);
                }
                else
                {
                    uri = new Uri(uri, url);
                }
            }

            if (uri == null)
                return string.Empty;

            return uri.ToString();
        }


        /// <summary>
        ///   Builds an absolute URL from specified relative URL and context URL.
        /// </summary>
        /// <param name="contextUrl"></param>
        /// <param name="relUrl"></param>
        /// <returns></returns>
        public static string MakeAbsoluteUrl(string contextUrl, string relUrl)
        {
            if (Strings.IsEmpty(contextUrl))
            {
                throw new ArgumentException("contextUrl is null or empty", "contextUrl");
            }

            // relUrl is resolved against contextUrl, which is required.
            UriEx url = new UriEx(new UriEx(contextUrl), relUrl);
            return url.AbsoluteUri;
        }

        #endregion
    }
}
