/*
 * Describes how a field or property takes part in object views: an ObjectViewUsage mode, an
 * ObjectViewTarget flag set choosing root, related or parent objects, and a list of view names.
 * Several instances may sit on one member. GetDefault builds settings for a type by whether it
 * counts as simple or complex.
 */
using System;
using System.Collections.Generic;

namespace Powerlifter.Binding
{
	public enum ObjectViewUsage : byte
	{
		Ignore = 1,
		IgnoreExceptRoot = 2,
		SelfOnly = 3,
		MembersOnly = 4,
		RootOnly = 5,
		SelfAndMembers = 6,
		SelfAndRoot = 7,
		Full = 8,
		Internal = 9,
		ReadOnly = 10
	}

	[Flags]
	public enum ObjectViewTarget : byte
	{
		None = 0,
		Root = 1,
		Related = 2,
		Parent = 4,

		RootOrRelated = Related | Root,
		RootOrParent = Root | Parent,
		RelatedOrParent = Parent | Related,

		ExceptRoot = RelatedOrParent,
		ExceptRelated = RootOrParent,
		ExceptParent = RootOrRelated,

		All = Root | Related | Parent
	}

	[AttributeUsageAttribute(
		AttributeTargets.Property | AttributeTargets.Field,
		AllowMultiple = true, Inherited = true)]
	public class ObjectViewSettingsAttribute : Attribute
	{
		private object m_TypeID;
		private ObjectViewUsage m_Usage;
		private ObjectViewTarget m_Target;
		private List<string> m_Views;

		/// <summary>
		/// Each instance returns its own new object as TypeId, so several instances on one member
		/// are not collapsed by code that treats attributes with equal TypeId as duplicates.
		/// </summary>
		public override object TypeId
		{
			get { return m_TypeID; }
		}

		public ObjectViewUsage Usage
		{
			get { return m_Usage; }
		}

		public ObjectViewTarget Target
		{
			get { return m_Target; }
		}

		public List<string> Views
		{
			get { return m_Views; }
		}

		public ObjectViewSettingsAttribute(ObjectViewUsage usage, ObjectViewTarget target, params string[] views)
		{
			m_TypeID = new object();
			m_Usage = usage;
			m_Target = target;
			m_Views = new List<string>();
			// Duplicates are dropped keeping first-seen order, and an empty or null list becomes
			// the single view "Default": ("A", "B", "A") gives [A, B].
			if (views != null && views.Length > 0)
				foreach (string i in views)
					if (m_Views.Count == 0 || !m_Views.Contains(i)) m_Views.Add(i);
			if (m_Views.Count == 0) m_Views.Add("Default");
		}

		public ObjectViewSettingsAttribute(ObjectViewUsage usage, params string[] views) : this(usage, ObjectViewTarget.All, views) { }
		public ObjectViewSettingsAttribute(ObjectViewUsage usage, ObjectViewTarget target) : this(usage, target, new string[] { "Default" }) { }
		public ObjectViewSettingsAttribute(ObjectViewUsage usage) : this(usage, ObjectViewTarget.All, new string[] { "Default" }) { }

		public static ObjectViewSettingsAttribute GetDefault(Type type)
		{
			if (type == null) throw new ArgumentNullException("type");
			// String and System value types deriving straight from ValueType, such as int,
			// decimal, DateTime or Guid, count as simple; enums derive from Enum, not ValueType,
			// so they get Full like other types.
			if (type == typeof(string) || (type.BaseType == typeof(ValueType) && type.FullName.StartsWith("System.")))
				return new ObjectViewSettingsAttribute(ObjectViewUsage.SelfOnly);//simple type
			return new ObjectViewSettingsAttribute(ObjectViewUsage.Full);//complex type
		}
	}
}
