/*
 * Kinds of filter expression node, numbered from zero by declaration order.
 */
using System;

namespace Powerlifter.Formats.Filters
{
	public enum FilterExpressionNodeType : int
	{
		Field,
		String,
		Number,
		Operator,
		Condition,
		Group,
		Function
	}
}
