/*
 * Holds one bonus entry, optionally limited to a sex and an age range. An entry can be built from
 * an XML element, cloned, sorted and observed. Each property setter raises PropertyChanged only
 * when the value actually changes, while the constructors set fields directly and raise nothing.
 * CompareTo orders entries by age start, then age end, then sex.
 */
using System;
using System.ComponentModel;
using System.Xml;


namespace Powerlifter.Formulas
{
	public class BonificationItem : INotifyPropertyChanged, IComparable<BonificationItem>, ICloneable
	{
		#region Events
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Fields
		Nullable<Sex> m_Sex;

		Nullable<int> m_AgeFrom;

		Nullable<int> m_AgeTo;

		decimal m_Bonus;
		#endregion

		#region Properties
		public Nullable<Sex> Sex
		{
			get { return m_Sex; }
			set
			{
				if (m_Sex == value)
					return;


				m_Sex = value;
				OnPropertyChanged(nameof(Sex));
			}
		}


		public Nullable<int> AgeFrom
		{
			get { return m_AgeFrom; }
			set
			{
				if (m_AgeFrom == value)
					return;


				m_AgeFrom = value;
				OnPropertyChanged(nameof(AgeFrom));
			}
		}


		public Nullable<int> AgeTo
		{
			get { return m_AgeTo; }
			set
			{
				if (m_AgeTo == value)
					return;


				m_AgeTo = value;
				OnPropertyChanged(nameof(AgeTo));
			}
		}


		public decimal Bonus
		{
			get { return m_Bonus; }
			set
			{
				if (m_Bonus == value)
					return;


				m_Bonus = value;
				OnPropertyChanged(nameof(Bonus));
			}
		}
		#endregion

		#region Construction
		public BonificationItem(Nullable<Sex> sex = null, Nullable<int> ageFrom = null, Nullable<int> ageTo = null, decimal bonus = 0M)
		{
			m_Sex = sex;
			m_AgeFrom = ageFrom;
			m_AgeTo = ageTo;
			m_Bonus = bonus;
		}


		public BonificationItem(XmlNode node) : this()
		{
			XmlElement el = (XmlElement) node;
			m_Sex = el.GetAttribute("sex").ChangeType<Nullable<Sex>>();
			m_AgeFrom = el.GetAttribute("ageFrom").ChangeType<Nullable<int>>();
			m_AgeTo = el.GetAttribute("ageTo").ChangeType<Nullable<int>>();
			// The bonus is taken from the bonus attribute first, then from the element's inner
			// text, and is 0 when neither yields a value.
			m_Bonus = el.GetAttribute("bonus").ChangeType<Nullable<decimal>>() ?? el.InnerText.ChangeType<Nullable<decimal>>() ?? 0.0M;
		}
		#endregion

		#region Methods
		public int CompareTo(BonificationItem other)
		{
			if (object.ReferenceEquals(this, other))
				return 0;


			if (other == null)
				return 1;


			int v1, v2;

			// A missing AgeFrom counts as 0, so an open lower bound sorts before any positive
			// start age.
			if (this.m_AgeFrom.GetValueOrDefault() < other.m_AgeFrom.GetValueOrDefault())
				return -1;


			if (this.m_AgeFrom.GetValueOrDefault() > other.m_AgeFrom.GetValueOrDefault())
				return 1;


			// A missing AgeTo counts as int.MaxValue, so an open-ended range sorts after a bounded
			// one with the same start. For example, 0 to 18 comes before 0 to none.
			v1 = m_AgeTo ?? int.MaxValue;
			v2 = other.m_AgeTo ?? int.MaxValue;

			if (v1 < v2)
				return -1;


			if (v1 > v2)
				return 1;


			// Sex is compared by its enum value, and a missing sex sorts after entries that name
			// one.
			v1 = (int?) m_Sex ?? int.MaxValue;
			v2 = (int?) other.Sex ?? int.MaxValue;

			if (v1 < v2)
				return -1;

			if (v1 > v2)
				return 1;


			return 0;
		}


		void OnPropertiesChanged()
		{
			OnPropertyChanged((string []) null);
		}


		void OnPropertyChanged(params string [] propertyNames)
		{
			if (PropertyChanged != null)
			{
				// A null list, as passed by OnPropertiesChanged, expands to every name from
				// GetPropertiesNames, and one event is raised per name.
				if (propertyNames == null)
					propertyNames = this.GetPropertiesNames();


				foreach (var propertyName in propertyNames)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}


		public object Clone()
		{
			// Only the four values are copied; the new item starts with no PropertyChanged
			// subscribers.
			return new BonificationItem(m_Sex, m_AgeFrom, m_AgeTo, m_Bonus);
		}
		#endregion
	}
}
