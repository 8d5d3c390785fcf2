using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;

using Powerlifter.Types;
using Powerlifter.Binding;

namespace Powerlifter.Rules
{
	// Rules division item
	public sealed class RulesDivisionItem : INotifyPropertyChanged, IComparable<RulesDivisionItem>
	{
		private Division m_Division;

		[ObjectViewSettings(ObjectViewUsage.SelfOnly)]
		public Division Division
		{
			get { return m_Division; }
		}

		public DivisionCategory Category
		{
			get { return m_Division.Category; }
			set
			{
				if (m_Division.Category == value)
					return;
				m_Division = new Division(value, m_Division.SubDivision);
				OnPropertyChanged("Category", "Division");
			}
		}
		
		public int? SubDivision
		{
			get { return m_Division.SubDivision; }
			set
			{
				if (m_Division.SubDivision == value)
					return;
				m_Division = new Division(m_Division.Category, value);
				OnPropertyChanged("SubDivision", "Division");
			}
		}

		[ObjectViewSettings(ObjectViewUsage.SelfOnly)]
		public Sex? Sex
		{
			get { return m_Sex; }
			set
			{
				if (m_Sex == value)
					return;
				m_Sex = value;
				OnPropertyChanged("Sex");
			}
		}

		[ObjectViewSettings(ObjectViewUsage.SelfOnly)]
		public int? AgeFrom
		{
			get { return m_AgeFrom; }
			set
			{
				if (m_AgeFrom == value)
					return;
				m_AgeFrom = value;
				OnPropertyChanged("AgeFrom");
			}
		}

		[ObjectViewSettings(ObjectViewUsage.SelfOnly)]
		public int? AgeTo
		{
			get { return m_AgeTo; }
			set
			{
				if (m_AgeTo == value)
					return;
				m_AgeTo = value;
				OnPropertyChanged("AgeTo");
			}
		}
		private Sex? m_Sex;
		private int? m_AgeFrom;
		private int? m_AgeTo;

		[ObjectViewSettings(ObjectViewUsage.SelfOnly)]
		public int? RecordsFrom
		{
			get { return m_RecordsFrom; }
			set
			{
				if (m_RecordsFrom == value)
					return;
				m_RecordsFrom = value;
				OnPropertyChanged("RecordsFrom");
			}
		}

		[ObjectViewSettings(ObjectViewUsage.SelfOnly)]
		public int? RecordsTo
		{
			get { return m_RecordsTo; }
			set
			{
				if (m_RecordsTo == value)
					return;
				m_RecordsTo = value;
				OnPropertyChanged("RecordsTo");
			}
		}
		private int? m_RecordsFrom;
		private int? m_RecordsTo;

		[ObjectViewSettings(ObjectViewUsage.SelfOnly)]
		public bool? RecordsTechnique
		{
			get { return m_RecordsTechnique; }
			set
			{
				if (m_RecordsTechnique == value)
					return;
				m_RecordsTechnique = value;
				OnPropertyChanged("RecordsTechnique");
			}
		}
		private bool? m_RecordsTechnique;

		private DivisionUsage m_Usage;

		public DivisionUsage Usage
		{
			get { return m_Usage; }
			set
			{
				if (m_Usage == value)
					return;
				m_Usage = value;
				OnPropertyChanged("Usage");
			}
		}


		public RulesDivisionItem()
		{
			m_Division = Division.Open;
			m_Usage = DivisionUsage.Any;
		}

		internal RulesDivisionItem(XmlNode node)
		{
			var el = (XmlElement)node;

			var cat = (DivisionCategory)Enum.Parse(typeof(DivisionCategory), el.GetAttribute("category"), true);
			var sub = Numbers.ParseNullableInt(el.GetAttribute("subDivision"));
			m_Division = new Division(cat, sub);

			m_Sex = Utils.ParseNullableEnum<Sex?>(el.GetAttribute("sex"));
			m_AgeFrom = Numbers.ParseNullableInt(el.GetAttribute("ageFrom"));
			m_AgeTo = Numbers.ParseNullableInt(el.GetAttribute("ageTo"));

			if (string.Compare(el.GetAttribute("records"), "selfOnly", true) == 0) // backward compatibility < rules meet 2012
			{
				m_RecordsFrom = m_AgeFrom;
				m_RecordsTo = m_AgeTo;
			}
			m_RecordsFrom = Numbers.ParseNullableInt(el.GetAttribute("recordsFrom"), m_RecordsFrom);
			m_RecordsTo = Numbers.ParseNullableInt(el.GetAttribute("recordsTo"), m_RecordsTo);

			m_RecordsTechnique = XmlUtils.GetValueFromXml<bool?>(el.GetAttribute("recordsTechnique"), null);

			DivisionUsage? usage = Utils.ParseNullableEnum<DivisionUsage?>(el.GetAttribute("usage"));
			if (usage == null)
			{
				usage = XmlUtils.GetValueFromXml(el.GetAttribute("recordsOnly"), false) // backward compatibility < rules meet 2014
					? DivisionUsage.Records
					: DivisionUsage.Any;
			}
			m_Usage = usage.Value;
		}

		public int CompareTo(RulesDivisionItem other)
		{
			if (this == other)
				return 0;
			else if (other == null)
				return 1;

			int cmp;
			cmp = m_Division.CompareTo(other.m_Division);
			if (cmp != 0)
				return cmp;

			if (m_AgeFrom.GetValueOrDefault() < other.m_AgeFrom.GetValueOrDefault())
				return -1;
			if (m_AgeFrom.GetValueOrDefault() > other.m_AgeFrom.GetValueOrDefault())
				return 1;

			if ((m_AgeTo.HasValue ? m_AgeTo.Value : int.MaxValue) < (other.m_AgeTo.HasValue ? other.m_AgeTo.Value : int.MaxValue))
				return -1;
			if ((m_AgeTo.HasValue ? m_AgeTo.Value : int.MaxValue) > (other.m_AgeTo.HasValue ? other.m_AgeTo.Value : int.MaxValue))
				return 1;

			if ((Sex.HasValue ? (int)Sex.Value : int.MaxValue) < (other.Sex.HasValue ? (int)other.Sex.Value : int.MaxValue))
				return -1;
			if ((Sex.HasValue ? (int)Sex.Value : int.MaxValue) > (other.Sex.HasValue ? (int)other.Sex.Value : int.MaxValue))
				return 1;

			byte thisUsage = (byte)m_Usage;
			byte otherUsage = (byte)other.m_Usage;
			if (thisUsage > otherUsage)
				return -1;
			if (thisUsage < otherUsage)
				return 1;

			return 0;
		}


		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertiesChanged() { OnPropertyChanged(null); }

		private void OnPropertyChanged(params string[] propertyNames)
		{
			if (PropertyChanged == null)
				return;

			if (propertyNames == null)
				propertyNames = Utils.GetPropertiesNames(this);

			foreach (var propertyName in propertyNames)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
