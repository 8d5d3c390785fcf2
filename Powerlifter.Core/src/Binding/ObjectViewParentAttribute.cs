/*
 * Data-less marker for a field or property, at most one per member, inherited.
 */
using System;

namespace Powerlifter.Binding
{
	[AttributeUsageAttribute(
		AttributeTargets.Property | AttributeTargets.Field,
		AllowMultiple = false, Inherited = true)]
	public class ObjectViewParentAttribute : Attribute
	{
		public ObjectViewParentAttribute() { }
	}
}
