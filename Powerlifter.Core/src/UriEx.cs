/*
 * Splits a parsed Uri into a directory path (LocalPath), a final document segment and an editable
 * query collection. Init does this split once at construction. After that, changes to Host,
 * LocalPath, Document and the query alter only these fields, and AbsolutePath, AbsoluteUri, Query
 * and ToString rebuild the string from them while the base Uri keeps its parsed values. AddQuery
 * and RemoveQuery return the same instance so calls can be chained.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Powerlifter
{
	#region UriEx

	public sealed class UriEx: Uri
	{
		#region UriEx Members

		public string AbsolutePath
		{
			get
			{
				return Scheme + "://" + Host + (!IsDefaultPort ? ":" + Port.ToString() : "") + (LocalPath.Length > 1 ? LocalPath : "");
			}
		}
		public string AbsoluteUri
		{
			get
			{
				// The "/" before Document is always added, so a directory URI with an empty
				// Document ends in a slash.
				return AbsolutePath + "/" + Document + Query + Fragment;
			}
		}
		public string AbsoluteUriWithoutQuery
		{
			get
			{
				return AbsolutePath + "/" + Document;
			}
		}
		public string Host
		{
			get
			{
				if (Strings.IsEmpty(m_Host)) return base.Host;
				return m_Host;
			}
			set
			{
				m_Host = value;
			}
		}
		public string LocalPath
		{
			get
			{
				// Adds a leading slash when missing, so an empty path reads as "/".
				return (!setLocalPath.StartsWith("/") ? "/" : "") + setLocalPath;
			}
			set
			{
				setLocalPath = value ?? String.Empty;
			}
		}
		public string PathAndQuery
		{
			get
			{
				return LocalPath + (LocalPath.Length > 1 ? "/" : "") + Query;
			}
		}
		public string Document
		{
			get
			{
				return setDocument;
			}
			set
			{
				setDocument = value;
			}
		}
		public bool IsSecure
		{
			get
			{
				return Scheme == Uri.UriSchemeHttps;
			}
		}
		public NameValueCollection QueryCollection
		{
			get
			{
				return setQuery;
			}
		}
		public string Query
		{
			get
			{
				// Rebuilds from the collection each time, in key order, writing values as stored.
				// A repeated key gives ?a=1&a=2, and a key with no values gives key=.
				if (setQuery.Count == 0) return String.Empty;
				var sb = new StringBuilder();
				var keys = setQuery.AllKeys;

				for (int k = 0; k < keys.Length; k++)
				{
					string[] values = setQuery.GetValues(keys[k]);

					if (values == null || values.Length == 0)
					{
						sb.Append((k == 0 ? '?' : '&'));
						sb.Append(keys[k]);
						sb.Append('=');
					}
					else
					{
						for (int v = 0; v < values.Length; v++)
						{
							sb.Append((k == 0 && v == 0 ? '?' : '&'));
							sb.Append(keys[k]);
							sb.Append('=');
							sb.Append(values[v]);
						}
					}
				}

				return sb.ToString();
			}
		}

		#endregion

		#region UriEx instance

		/// <summary>
		/// Matches each name[=value] pair separated by '&amp;'. The value group fails when there is
		/// no '=', and Init then stores a null value.
		/// </summary>
		private static readonly Regex rxQuery = new Regex(@"(?<param>[^&=]+)(=(?<value>[^&]*))?(&|$)", RegexOptions.Multiline);

		private string setLocalPath;
		private string setDocument;
		private NameValueCollection setQuery;
		private string m_Host;

		public UriEx(string uriString)
			: base(uriString)
		{
			Init();
		}
		public UriEx(UriEx baseUri, string relativeUri)
			: base(baseUri, relativeUri)
		{
			Init();
		}
		private void Init()
		{

			setLocalPath = String.Empty;
			setDocument = String.Empty;
			setQuery = new NameValueCollection();

			if (Segments != null && Segments.Length > 0)
			{
				// first segment is always '/'
				for (int i = 1; i < Segments.Length - 1; i++)
				{
					setLocalPath += Segments[i];
				}

				if (setLocalPath != "" && setLocalPath.LastIndexOf("/") == setLocalPath.Length - 1)
				{
					setLocalPath = setLocalPath.Substring(0, setLocalPath.Length - 1);
				}

				setDocument = Segments[Segments.Length - 1];

				if (setDocument.Length > 0 && setDocument[setDocument.Length - 1] == '/') // directory
				{
					if (setDocument.Length > 1)
					{
						setLocalPath += "/" + setDocument.Substring(0, setDocument.Length - 1);
					}

					setDocument = "";
				}
			}

			if (base.Query.Length > 0)
			{
				// Skips the leading '?' before matching the pairs.
				for (Match m = rxQuery.Match(base.Query.Substring(1, base.Query.Length - 1)); m.Success; m = m.NextMatch())
				{
					string value = m.Groups["value"].Success ? m.Groups["value"].Value : null;
					setQuery.Add(m.Groups["param"].Value, value);
				}
			}
		}
		public UriEx AddQuery(string param)
		{
			return AddQuery(param, String.Empty);
		}
		/// <summary>
		/// Replaces all existing values of param with a single value converted by
		/// Utils.ChangeType&lt;string&gt;. An empty name is ignored.
		/// </summary>
		public UriEx AddQuery(string param, object value)
		{
			if (Strings.IsEmpty(param)) return this;

			setQuery.Remove(param);

			setQuery.Add(param, Utils.ChangeType<string>(value));

			return this;
		}
		public UriEx AddQuery(string param, string[] values)
		{
			if (Strings.IsEmpty(param)) return this;
			// A null or empty array becomes one empty value, which renders as param=.
			if (values == null || values.Length == 0) return AddQuery(param, String.Empty);

			setQuery.Remove(param);

			for (int i = 0; i < values.Length; i++)
				setQuery.Add(param, values[i]);

			return this;
		}
		public UriEx RemoveQuery(params string[] parameters)
		{
			if (parameters != null)
				for (int i = 0; i < parameters.Length; i++)
					setQuery.Remove(parameters[i]);

			return this;
		}
		public UriEx RemoveQuery()
		{
			setQuery.Clear();

			return this;
		}
		public override string ToString()
		{
			// File URIs use the base component formatting so local file names keep their form; all
			// other URIs are rebuilt from the edited parts.
			if (String.Compare(Scheme, Uri.UriSchemeFile, true) == 0) // handle windows filenames
				return GetComponents(UriComponents.AbsoluteUri, UriFormat.SafeUnescaped);

			return AbsoluteUri;
		}

		#endregion
	}

	#endregion
}
