/*
 * Tokenizes a string with a list of named regex patterns and integer states. Subclasses register
 * patterns in InitializeDefaults. The first NextToken groups them by input state and compiles and
 * caches their regexes. Each call tries every pattern allowed in the current state from the
 * current index, takes the earliest match, advances by the match length or by the pattern's
 * SeekLengthFunc, and moves to the state the pattern maps the current one to. PeekToken runs the
 * same step, then restores position and state and keeps the token for the next NextToken.
 * SetSource and Reset restart scanning.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Powerlifter.Formats.Syntax
{
    public class Lexer : IDisposable
    {
        #region private fields

        /// <summary>
        /// Text being scanned. NextToken appends "\n" when it does not already end with one.
        /// </summary>
        string m_Source;
        /// <summary>
        /// Combined with each pattern's own options when its regex is built.
        /// </summary>
        RegexOptions m_Options;
        PatternList m_Patterns;
        /// <summary>
        /// For each input state, the patterns listed for it in their States; built by
        /// InitializeCache.
        /// </summary>
        SortedDictionary<int, PatternList> m_PatternsByState;
        /// <summary>
        /// Compiled regexes keyed by final expression text, after reference substitution. Patterns
        /// with identical text share one Regex.
        /// </summary>
        SortedDictionary<string, Regex> m_Regex;
        /// <summary>
        /// Latest match of each pattern, by name; filled only when UseLastMatchReferences is true.
        /// </summary>
        SortedDictionary<string, Match> m_LastMatches;
        bool m_Initialized;
        int m_DefaultState;
        int m_ActualState;
        /// <summary>
        /// Position in m_Source where the next search starts.
        /// </summary>
        int m_ActualIndex;
        Token m_PeekToken;
        /// <summary>
        /// Index and state to restore when the stored peek token is consumed.
        /// </summary>
        int m_PeekTokenIndex;
        int m_PeekTokenState;
        /// <summary>
        /// Regexes that found no match from some position. NextToken skips them from then on, until
        /// Reset clears the list.
        /// </summary>
        List<Regex> m_NotFound;
        #endregion
        #region static fields

        /// <summary>
        /// Finds \k&lt;pattern[name]&gt; references. pattern is any text up to '[' and name is
        /// letters only.
        /// </summary>
        static readonly Regex rxReferenceDefinition = new Regex(@"\\k<(?<pattern>[^\[]+)\[(?<name>[a-z]+)\]>", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
        #endregion
        #region properties

        /// <summary>
        /// Gets or sets regex options.
        /// </summary>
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
        /// Gets collection of patterns.
        /// </summary>
        public PatternList Patterns
        {
            get
            {
                return m_Patterns;
            }
        }
        
        /// <summary>
        /// Gets or sets default start state.
        /// </summary>
        public int DefaultState
        {
            get
            {
                return m_DefaultState;
            }
            set
            {
                m_DefaultState = value;
                
                // Before the cache is built, changing the default also moves the current state;
                // afterwards it only takes effect on the next Reset.
                if(!m_Initialized)
                {
                    m_ActualState = m_DefaultState;
                }
            }
        }

        /// <summary>
        /// Gets actual state.
        /// </summary>
        public int ActualState
        {
            get
            {
                return m_ActualState;
            }
        }

        /// <summary>
        /// Gets source string.
        /// </summary>
        public string Source
        {
            get
            {
                return m_Source;
            }
        }

        /// <summary>
        /// Enables references to last matches in regex formatted \k&lt;pattern[name]&gt;
        /// </summary>
        protected virtual bool UseLastMatchReferences
        {
            // Subclasses override this to turn on \k<pattern[name]> substitution. When it is on,
            // regexes are prepared on each NextToken instead of up front.
            get
            {
                return false;
            }
        }
        #endregion
        #region constructors

        /// <summary>
        /// Initializes instance of Lexer class.
        /// </summary>
        protected Lexer()
        {
            m_Options = RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline;
            m_Patterns = new PatternList();
            m_PatternsByState = new SortedDictionary<int,PatternList>();
            m_Regex = new SortedDictionary<string, Regex>();
            m_LastMatches = new SortedDictionary<string, Match>();
            m_NotFound = new List<Regex>(10);
            // This virtual call runs before any derived constructor body, so overrides must not
            // rely on fields those constructors set.
            this.InitializeDefaults();
        }

        /// <summary>
        /// Initializes instance of Lexer class and sets source.
        /// </summary>
        /// <param name="source">A source text.</param>
        public Lexer(string source) : this()
        {
            this.SetSource(source);
        }

        /// <summary>
        /// Initializes instance of Lexer class and sets source.
        /// </summary>
        /// <param name="reader">A reader.</param>
        public Lexer(TextReader reader) : this()
        {
            this.SetSource(reader);
        }

        /// <summary>
        /// Initializes instance of Lexer class and sets source.
        /// </summary>
        /// <param name="stream">A stream.</param>
        /// <param name="encoding">An encoding.</param>
        public Lexer(Stream stream, Encoding encoding) : this()
        {
            this.SetSource(stream, encoding);
        }

        /// <summary>
        /// Initializes instance of Lexer class and sets source.
        /// </summary>
        /// <param name="fileName">A path to file.</param>
        /// <param name="encoding">An encoding.</param>
        public Lexer(string fileName, Encoding encoding) : this()
        {
            this.SetSource(fileName, encoding);
        }
        #endregion
        #region public methods

        /// <summary>
        /// Disposes instance of Lexer class and releases all patterns and inner caching objects.
        /// </summary>
        public void Dispose()
        {
            // Clears patterns and caches only; source, index and state stay as they are.
            m_NotFound.Clear();
            m_LastMatches.Clear();
            m_Regex.Clear();
            m_PatternsByState.Clear();
            m_Patterns.Clear();
        }

        /// <summary>
        /// Resets actual values to be reparsed again.
        /// </summary>
        /// <remarks>
        /// Resets source, to the default state, removes cache and resets Lexer to be reparsed again.
        /// </remarks>
        public void Reset(bool clearCache)
        {
            // Position, peek, failure list and last matches are always cleared, because they
            // depend on where scanning is.
            m_ActualIndex = 0;
            m_ActualState = m_DefaultState;
            m_PeekToken = null;
            m_NotFound.Clear();
            m_LastMatches.Clear();

            // Also drops the per-state lists and compiled regexes, so the next NextToken rebuilds
            // them from Patterns.
            if (clearCache)
            {
                m_Regex.Clear();
                m_PatternsByState.Clear();
                m_Initialized = false;
            }
        }

        /// <summary>
        /// Sets source text.
        /// </summary>
        /// <param name="source">A source text.</param>
        public virtual void SetSource(string source)
        {
            if(source == null)
            {
                throw new System.ArgumentNullException("source");
            }
            
            m_Source = source;
            this.Reset(false);
        }

        /// <summary>
        /// Sets source text.
        /// </summary>
        /// <param name="reader">A reader.</param>
        public virtual void SetSource(TextReader reader)
        {
            if(reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            
            m_Source = reader.ReadToEnd();
            this.Reset(false);
        }

        /// <summary>
        /// Sets source text.
        /// </summary>
        /// <param name="stream">A stream.</param>
        /// <param name="encoding">An encoding.</param>
        public virtual void SetSource(Stream stream, Encoding encoding)
        {
            if(stream == null)
            {
                throw new System.ArgumentNullException("stream");
            }
            
            // A null encoding falls back to Encoding.Default. Disposing the StreamReader also
            // closes the passed stream.
            using(StreamReader rd = new StreamReader(stream, encoding ?? System.Text.Encoding.Default))
            {
                m_Source = rd.ReadToEnd();
            }
            this.Reset(false);
        }

        /// <summary>
        /// Sets source text.
        /// </summary>
        /// <param name="fileName">A file path.</param>
        /// <param name="encoding">An encoding.</param>
        public virtual void SetSource(string fileName, Encoding encoding)
        {
            if(fileName == null)
            {
                throw new System.ArgumentNullException("fileName");
            }
            
            m_Source = File.ReadAllText(fileName, encoding ?? System.Text.Encoding.Default);
            this.Reset(false);
        }
        #endregion
        #region protected methods

        /// <summary>
        /// Initializes default settings.
        /// </summary>
        protected virtual void InitializeDefaults()
        {
        }
        #endregion
        #region private methods

        /// <summary>
        /// Initializes cache.
        /// </summary>
        void InitializeCache()
        {
            // A pattern with several input states is listed under each of them. A pattern with no
            // states appears only in m_Patterns, which is used in state 0.
            foreach(Pattern pattern in m_Patterns)
            {
                foreach(int i in pattern.States.Keys)
                {
                    if(!m_PatternsByState.ContainsKey(i))
                    {
                        m_PatternsByState.Add(i, new PatternList());
                    }
                    m_PatternsByState[i].Add(pattern);
                }

                // Without references, every regex can be built and cached once here.
                if(!this.UseLastMatchReferences)
                {
                    this.PreparePattern(pattern);
                }
            }
            
            m_Initialized = true;
        }

        /// <summary>
        /// Prepares regex object for specified pattern.
        /// </summary>
        /// <param name="pattern">A pattern.</param>
        /// <returns>A regex object.</returns>
        Regex PreparePattern(Pattern pattern)
        {
            string expr = pattern.Regex;
            
            // Substitution starts only after at least one match has been recorded.
            if(m_LastMatches.Count > 0 && this.UseLastMatchReferences)
            {
                Match m = rxReferenceDefinition.Match(expr);
                
                while(m.Success)
                {
                    string p = m.Groups["pattern"].Value;
                    string n = m.Groups["name"].Value;
                    
                    // If the expression itself defines a group with that name, the reference is
                    // left for the regex engine.
                    if(!expr.Contains("(?<" + n + ">"))
                    {
                        // The captured text of the named group in that pattern's last match, or
                        // empty if the pattern has not matched yet.
                        string x = m_LastMatches.ContainsKey(p) ? m_LastMatches[p].Groups[n].Value : string.Empty;
                        // Backslash is escaped first, so the backslashes added by the later
                        // replacements are not doubled.
                        x = x.Replace(@"\", @"\\");
                        x = x.Replace(@".", @"\.");
                        x = x.Replace(@"(", @"\(");
                        x = x.Replace(@")", @"\)");
                        x = x.Replace(@"{", @"\{");
                        x = x.Replace(@"}", @"\}");
                        x = x.Replace(@"[", @"\[");
                        x = x.Replace(@"]", @"\]");
                        x = x.Replace(@"$", @"\$");
                        x = x.Replace(@"^", @"\^");
                        x = x.Replace(@"*", @"\*");
                        x = x.Replace(@"+", @"\+");
                        x = x.Replace(@"?", @"\?");
                        x = x.Replace(@"|", @"\|");
                        // The reference becomes a non-capturing group that matches the earlier
                        // text literally.
                        expr = expr.Replace(@"\k<" + p + "[" + n + "]>", "(?:" + x + ")");
                    }
                    
                    // The next search starts one character past this hit, in the already rewritten
                    // expression.
                    m = rxReferenceDefinition.Match(expr, m.Index + 1);
                }
            }
            
            // Each distinct final expression text is compiled only once.
            if(m_Regex.ContainsKey(expr))
            {
                return m_Regex[expr];
            }
            
            // Compiled is always added, whatever the lexer and pattern options say.
            Regex rx = new Regex(expr, m_Options | pattern.Options | RegexOptions.Compiled);
            m_Regex.Add(expr, rx);
            return rx;
        }
        #endregion
        #region Read*

        public Token NextToken()
        {
            // A peeked token is handed out, and position and state jump to where the peek left
            // them.
            if(m_PeekToken != null)
            {
                m_ActualIndex = m_PeekTokenIndex;
                m_ActualState = m_PeekTokenState;
                Token t = m_PeekToken;
                m_PeekToken = null;
                return t;
            }
            
            if(!m_Initialized)
            {
                this.InitializeCache();
            }
            
            if(!m_Source.EndsWith("\n"))
            {
                m_Source += "\n";
            }
            
            PatternList collection = null;
            
            // State 0 tries every pattern regardless of its States. Any other state tries only
            // patterns registered for it, and a state with none ends tokenizing with null.
            if(m_ActualState != 0)
            {
                if(m_PatternsByState.ContainsKey(m_ActualState))
                {
                    collection = m_PatternsByState[m_ActualState];
                }
            }
            else
            {
                collection = m_Patterns;
            }
            
            if(collection == null || collection.Count == 0)
            {
                return null;
            }
            
            // Each pass returns, so this loop only guards against reading past the end.
            while(m_ActualIndex < m_Source.Length)
            {
                Pattern pattern = null;
                Regex rx = null;
                Match m = null;

                // The earliest match wins, and on a tie the earlier pattern in the list is kept,
                // because the test is strictly less than. Characters between the current index and
                // the winning match produce no token.
                foreach(Pattern x in collection)
                {
                    Regex _regex = this.PreparePattern(x);
                    if(m_NotFound.Contains(_regex)) continue;
                    Match _m = _regex.Match(m_Source, m_ActualIndex);
                    if(_m.Success)
                    {
                        if(pattern == null || _m.Index < m.Index)
                        {
                            pattern = x;
                            rx = _regex;
                            m = _m;
                            continue;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Recorded so this regex is not tried again until Reset.
                        m_NotFound.Add(_regex);
                    }
                }
                
                if(pattern == null) return null;
                int seekLength = m.Length;
                
                // A SeekLengthFunc lets a token advance by more or less than its match; it must
                // stay above 0.
                if(pattern.SeekLengthFunc != null)
                {
                    seekLength = pattern.SeekLengthFunc(pattern, m);
                    
                    if(seekLength <= 0)
                    {
                        throw new System.InvalidOperationException(
                              "SeekLengthFunc of pattern '"
                            + pattern.Name
                            + "' returns invalid length, it must be greather than 0!"
                        );
                    }
                }

                // For a match at index 4 with seek length 3, the next search starts at 7.
                m_ActualIndex = m.Index + seekLength;
            
                // Transitions apply only outside state 0. A pattern with no entry for the current
                // state leaves the state unchanged.
                if(m_ActualState != 0)
                {
                    if(pattern.States.ContainsKey(m_ActualState))
                    {
                        m_ActualState = pattern.States[m_ActualState];
                    }
                }
            
                // Stored so later patterns can refer to this match through \k<pattern[name]>.
                if(this.UseLastMatchReferences)
                {
                    if(m_LastMatches.ContainsKey(pattern.Name))
                    {
                        m_LastMatches[pattern.Name] = m;
                    }
                    else
                    {
                        m_LastMatches.Add(pattern.Name, m);
                    }
                }
            
                Token t = new Token(pattern.Name, rx, m, seekLength);
                return t;
            }
            return null;
        }

        /// <summary>
        /// Looks at the next token without any actions, which means that next value provided by this method will be still the same as provided by NextToken method.
        /// </summary>
        /// <returns>A Token.</returns>
        public Token PeekToken()
        {
            // Repeated peeks return the same token without scanning again.
            if(m_PeekToken != null)
            {
                return m_PeekToken;
            }
            
            int actualIndex = m_ActualIndex;
            int actualState = m_ActualState;
            // NextToken still updates the failure list, last matches and trailing newline; only
            // index and state are put back.
            m_PeekToken = this.NextToken();
            m_PeekTokenIndex = m_ActualIndex;
            m_PeekTokenState = m_ActualState;
            m_ActualIndex = actualIndex;
            m_ActualState = actualState;
            return m_PeekToken;
        }
        #endregion
    }
}
