using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Powerlifter.Binding;
using Powerlifter.Formats.Syntax;
using Binder = Powerlifter.Binding.Binder;

namespace Powerlifter.Formats.Filters
{
	/// <summary>Represents a node in a <see cref="FilterExpression"/> syntax tree.</summary>
	public class FilterExpressionNode
	{
		#region Fields

		private FilterExpressionNodeType m_Type;
		private FilterExpressionNode m_Left;
		private FilterExpressionNode m_Right;
		private List<FilterExpressionNode> m_Arguments;
		private Token m_Token;

		private Binder m_Binder;

		#endregion

		#region Properties

		/// <summary>Gets the type of this syntax tree node.</summary>
		public FilterExpressionNodeType Type { get { return m_Type; } }

		/// <summary>Gets a value indicating whether the node is a group node.</summary>
		public bool IsGroup { get { return m_Type == FilterExpressionNodeType.Group; } }

		/// <summary>Gets a value indicating whether the node is a top level group node.</summary>
		public bool IsTopGroup { get { return IsGroup && m_Token == null; } }

		/// <summary>Gets a value indicating whether the node is a condition node.</summary>
		public bool IsCondition { get { return m_Type == FilterExpressionNodeType.Condition; } }

		/// <summary>Gets a value indicating whether the node is an operator node.</summary>
		public bool IsOperator { get { return m_Type == FilterExpressionNodeType.Operator; } }

		/// <summary>Gets a value indicating whether the node is a function node.</summary>
		public bool IsFunction { get { return m_Type == FilterExpressionNodeType.Function; } }

		/// <summary>Gets a value indicating whether the node is a parent node.</summary>
		public bool IsParent { get { return IsGroup || IsCondition || IsOperator; } }

		/// <summary>Gets a value indicating whether the node is a value node.</summary>
		public bool IsValue { get { return m_Type == FilterExpressionNodeType.String || m_Type == FilterExpressionNodeType.Number || m_Type == FilterExpressionNodeType.Field; } }


		/// <summary>Gets the left child node of this node.</summary>
		public FilterExpressionNode Left { get { return m_Left; } internal set { m_Left = value; } }

		/// <summary>Gets the right child node of this node.</summary>
		public FilterExpressionNode Right { get { return m_Right; } internal set { m_Right = value; } }

		/// <summary>Gets the argument nodes of a function node.</summary>
		public List<FilterExpressionNode> Arguments { get { return m_Arguments; } }


		/// <summary>Gets the index into the expression string.</summary>
		public int Index { get { return m_Token != null ? m_Token.Index : (-1); } }
		/// <summary>Gets the expression string of the node.</summary>
		public string Expression
		{
			get
			{
				if (m_Token != null)
				{
					if (IsFunction)
						return m_Token.Match.Groups["name"].Value;
					return m_Token.Value;
				}
				return null;
			}
		}

		#endregion

		#region Init

		/// <summary>Initializes a new instance of the <see cref="FilterExpressionNode"/> class.</summary>
		/// <param name="type">The type of node.</param>
		/// <param name="token">The token in the expression.</param>
		internal FilterExpressionNode(FilterExpressionNodeType type, Token token)
		{
			m_Type = type;
			m_Token = token;

			m_Arguments = new List<FilterExpressionNode>();

			m_Binder = new Binder();
		}

		#endregion


		/// <summary>Determines whether the specified item matches the root node of the condition tree.</summary>
		/// <param name="item">The item that is evaluated by the condition.</param>
		/// <param name="extensions">An optional collection of objects containing extensions.</param>
		/// <returns><see langword="true"/> if the item matches this condition; otherwise, <see langword="false"/>.</returns>
		internal bool Match(object item, List<object> extensions)
		{
			switch (m_Type)
			{
				#region Operator

				case FilterExpressionNodeType.Operator:
				{
					return GetValue<bool>(item, extensions);
				}

				#endregion

				#region Condition

				case FilterExpressionNodeType.Condition:
				{
					if (String.Compare(m_Token.Value, "OR", true) == 0)
						return m_Left.Match(item, extensions) || m_Right.Match(item, extensions);
					return m_Left.Match(item, extensions) && m_Right.Match(item, extensions);
				}

				#endregion

				#region Group

				case FilterExpressionNodeType.Group:
				{
					return m_Right.Match(item, extensions);
				}

				#endregion

				#region Field

				case FilterExpressionNodeType.Field:
				{
					return GetValue<bool>(item, extensions);
				}

				#endregion

				#region String

				case FilterExpressionNodeType.String:
				{
					return GetValue<bool>(item, extensions);
				}

				#endregion

				#region Number

				case FilterExpressionNodeType.Number:
				{
					return GetValue<bool>(item, extensions);
				}

				#endregion

				#region Function

				case FilterExpressionNodeType.Function:
				{
					return GetValue<bool>(item, extensions);
				}

				#endregion

				#region Default

				default:
					throw new NotSupportedException("Match on node type '" + m_Type.ToString() + "' is not supported!");

				#endregion
			}
		}

		/// <summary>Gets the value of the specified item evaluated by the node.</summary>
		/// <param name="item">The item that is evaluated by the node.</param>
		/// <param name="extensions">An optional collection of objects containing extensions.</param>
		/// <returns><see langword="true"/> if the node is a condition tree; otherwise, the value of the <paramref name="item"/>.</returns>
		internal object GetValue(object item, List<object> extensions)
		{
			MethodInfo method = null;
			object methodTarget = null;

			int Length;
			ParameterInfo[] p;

			switch (m_Type)
			{
				#region String

				case FilterExpressionNodeType.String:
				{
					return m_Token.Value.Substring(1, m_Token.Value.Length - 2);
				}

				#endregion

				#region Number

				case FilterExpressionNodeType.Number:
				{
					return Numbers.ParseDouble(m_Token.Value);
				}

				#endregion

				#region Field

				case FilterExpressionNodeType.Field:
				{
					if (String.Compare(m_Token.Value, "NULL", true) == 0)
						return null;
					if (DbUtils.BooleanTrue.Contains(m_Token.Value, StringComparer.OrdinalIgnoreCase))
						return true;
					if (DbUtils.BooleanFalse.Contains(m_Token.Value, StringComparer.OrdinalIgnoreCase))
						return false;

					foreach (var function in extensions)
					{
						var t = function.GetType();
						var method1 = t.GetMethod("HasFieldValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);
						if (method1 != null)
						{
							bool b = false;
							if (method1.IsStatic)
								b = method1.Invoke(null, new object[] { item, m_Token.Value }).ChangeType<bool>();
							else
								b = method1.Invoke(function, new object[] { item, m_Token.Value }).ChangeType<bool>();

							if (b)
							{
								method = t.GetMethod("GetFieldValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);
								if (method != null)
								{
									methodTarget = function;
									break;
								}
							}
						}
					}

					if (method != null)
					{
						if (method.IsStatic)
							return method.Invoke(null, new object[] { item, m_Token.Value });
						return method.Invoke(methodTarget, new object[] { item, m_Token.Value });
					}

					if (item == null)
						return null;

					var type = item.GetType();
					var prop = Utils.GetProperty(type, m_Token.Value, true);
					if (prop != null)
						return prop.GetValue(item, null);
					var field = Utils.GetField(type, m_Token.Value, true);
					if (field != null)
						return field.GetValue(item);

					object boundValue = null;
					if (m_Binder.GetObjectValue(item, m_Token.Value, ref boundValue) == BindResult.Success)
						return boundValue;
					return m_Token.Value;
				}

				#endregion

				#region Operator

				case FilterExpressionNodeType.Operator:
				{
					var left = m_Left != null ? m_Left.GetValue(item, extensions) : null;
					var right = m_Right != null ? m_Right.GetValue(item, extensions) : null;
					var op = Strings.WhitespacesToSpaces(m_Token.Value.ToUpperInvariant(), true).Trim();
					switch (op)
					{
						case "LIKE":
						case "NOT LIKE":
						{
							if (left == null || right == null)
								return false;

							Regex regexp = null;
							string value = null;
							try
							{
								regexp = new Regex(right.ChangeType<string>(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
								value = left.ChangeType<string>();
							}
							catch (ArgumentException)
							{
								regexp = new Regex(left.ChangeType<string>(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
								value = right.ChangeType<string>();
							}

							if (op == "NOT LIKE")
								return !regexp.IsMatch(value);
							return regexp.IsMatch(value);
						}
						case "IS":
						case "=":
							return DbUtils.CompareValues(left, right) == 0;
						case "IS NOT":
						case "<>":
						case "!=":
							return DbUtils.CompareValues(left, right) != 0;
						case "<":
						{
							if (left == null || right == null)
								return false;
							return DbUtils.CompareValues(left, right) < 0;
						}
						case "<=":
						{
							if (left == null && right == null)
								return true;
							if (left == null || right == null)
								return false;
							return DbUtils.CompareValues(left, right) <= 0;
						}
						case ">":
						{
							if (left == null || right == null)
								return false;
							return DbUtils.CompareValues(left, right) > 0;
						}
						case ">=":
						{
							if (left == null && right == null)
								return true;
							if (left == null || right == null)
								return false;
							return DbUtils.CompareValues(left, right) >= 0;
						}
						case "+":
						{
							if (left is string && right is string)
								return (string)left + (string)right;
							if (left == null || right == null)
								return null;
							return left.ChangeType<double>() + right.ChangeType<double>();
						}
						case "-":
						{
							if (left == null || right == null)
								return null;
							return left.ChangeType<double>() - right.ChangeType<double>();
						}
						case "*":
						{
							if (left == null || right == null)
								return null;
							return left.ChangeType<double>() * right.ChangeType<double>();
						}
						case "/":
						{
							if (left == null || right == null)
								return null;
							return left.ChangeType<double>() / right.ChangeType<double>();
						}
						case "|":
						{
							if (left == null || right == null)
								return null;
							return left.ChangeType<long>() | right.ChangeType<long>();
						}
						case "&":
						{
							if (left == null || right == null)
								return null;
							return left.ChangeType<long>() & right.ChangeType<long>();
						}
						case "^":
						{
							if (left == null || right == null)
								return null;
							return left.ChangeType<long>() ^ right.ChangeType<long>();
						}
						case "~":
						{
							if (right == null)
								return null;
							return ~right.ChangeType<long>();
						}
					}
					throw new NotSupportedException("Operator " + m_Token.Value + " is not supported!");
				}

				#endregion

				#region Condition

				case FilterExpressionNodeType.Condition:
				{
					if (String.Compare(m_Token.Value, "OR", true) == 0)
						return m_Left.GetValue<bool>(item, extensions) || m_Right.GetValue<bool>(item, extensions);
					return m_Left.GetValue<bool>(item, extensions) && m_Right.GetValue<bool>(item, extensions);
				}

				#endregion

				#region Group

				case FilterExpressionNodeType.Group:
				{
					return m_Right.GetValue(item, extensions);
				}

				#endregion

				#region Function

				case FilterExpressionNodeType.Function:
				{
					foreach (var function in extensions)
					{
						var t = function.GetType();
						var method1 = t.GetMethod(Expression, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);
						if (method1 != null)
						{
							method = method1;
							methodTarget = function;
							break;
						}
					}

					if (method == null)
					{
						string methodName = Expression;
						object ext = m_Binder.GetObject(item, ref methodName);

						if (ext == null)
							return null;

						method = ext.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);
						if (method != null)
							methodTarget = ext;
					}

					if (method == null)
						throw new InvalidOperationException("Unknown function '" + Expression + "'!");

					var args = new object[m_Arguments.Count];
					for (int i = 0; i < m_Arguments.Count; i++)
						args[i] = m_Arguments[i].GetValue(item, extensions);

					p = method.GetParameters();
					Length = p.Length;
					if (Length == args.Length)
					{
						for (int i = 0; i < p.Length; i++)
							args[i] = Utils.ChangeType(args[i], p[i].ParameterType, p[i].DefaultValue);
					}

					if (method.IsStatic)
					{
						if (Length == args.Length)
							return method.Invoke(null, args);
						return method.Invoke(null, new object[] { item, args });
					}
					if (Length == args.Length)
						return method.Invoke(methodTarget, args);
					return method.Invoke(methodTarget, new object[] { item, args });
				}

				#endregion

				#region Default

				default:
					throw new NotSupportedException("GetValue on node type '" + m_Type.ToString() + "' is not supported!");

				#endregion
			}
		}

		/// <summary>Gets the value of the specified item evaluated by the node.</summary>
		/// <typeparam name="T">The type of the value that the function should return.</typeparam>
		/// <param name="item">The item that is evaluated by the node.</param>
		/// <param name="extensions">An optional collection of objects containing extensions.</param>
		/// <returns>If the node is a condition tree, <see langword="true"/>; otherwise, the value of the <paramref name="item"/>.</returns>
		internal T GetValue<T>(object item, List<object> extensions)
		{
			return Utils.ChangeType<T>(GetValue(item, extensions));
		}
		/// <summary>Returns a <see cref="System.String"/> that represents this instance.</summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			if (m_Token != null)
				return m_Type.ToString() + " '" + m_Token.Value + "'";
			return m_Type.ToString();
		}
	}
}
