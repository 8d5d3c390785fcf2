/*
 * Holds competition state received over the network as nullable properties, and raises
 * PropertyChanged only when a setter gets a value different from the stored one. UpdateProperty
 * maps a case-insensitive property name and its text onto the matching setter, converting the text
 * to that property's type; a name that matches no branch is ignored. Notifications go through the
 * owning Dispatcher when one was given, posted without waiting; otherwise they are invoked
 * directly.
 */
using System;
using System.ComponentModel;
using Powerlifter.Rules;

namespace Powerlifter.Referees.Network
{
	public class TcpCompetitionInfo : INotifyPropertyChanged
	{
		private Dispatcher m_Owner;
		private String m_Name;
		private CompetitionType? m_Type;
		private RulesType? m_Rules;
		private CompetitionStatus? m_Status;
		private String m_Competitor;
		private Exercise? m_Exercise;
		private bool? m_Repetitions;
		private bool? m_PointsForTechnique;
		private decimal? m_Weight;
		private MeasureUnit? m_Unit;

		public string Name
		{
			get { return m_Name; }
			set
			{
				// Normalizes before comparing, so inputs that normalize alike raise no
				// notification.
				value = value.ValueOrNull();
				if (value == m_Name)
					return;

				m_Name = value;
				OnPropertyChanged("Name");
			}
		}

		public CompetitionType? Type
		{
			get { return m_Type; }
			set
			{
				// Lifted nullable equality: null equals null and differs from any value, so
				// clearing a set value notifies.
				if (value == m_Type)
					return;

				m_Type = value;
				OnPropertyChanged("Type");
			}
		}

		public RulesType? Rules
		{
			get { return m_Rules; }
			set
			{
				if (value == m_Rules)
					return;

				m_Rules = value;
				OnPropertyChanged("Rules");
			}
		}

		public CompetitionStatus? Status
		{
			get { return m_Status; }
			set
			{
				if (value == m_Status)
					return;

				m_Status = value;
				OnPropertyChanged("Status");
			}
		}

		public String Competitor
		{
			get { return m_Competitor; }
			set
			{
				value = value.ValueOrNull();
				if (value == m_Competitor)
					return;

				m_Competitor = value;
				OnPropertyChanged("Competitor");
			}
		}

		public Exercise? Exercise
		{
			get { return m_Exercise; }
			set
			{
				if (value == m_Exercise)
					return;

				m_Exercise = value;
				OnPropertyChanged("Exercise");
			}
		}

		public bool? Repetitions
		{
			get { return m_Repetitions; }
			set
			{
				if (value == m_Repetitions)
					return;

				m_Repetitions = value;
				OnPropertyChanged("Repetitions");
			}
		}

		public bool? PointsForTechnique
		{
			get { return m_PointsForTechnique; }
			set
			{
				if (value == m_PointsForTechnique)
					return;

				m_PointsForTechnique = value;
				OnPropertyChanged("PointsForTechnique");
			}
		}

		public decimal? Weight
		{
			get { return m_Weight; }
			set
			{
				// Decimal equality ignores trailing zeros, so setting 100.0 over 100 raises
				// nothing.
				if (value == m_Weight)
					return;

				m_Weight = value;
				OnPropertyChanged("Weight");
			}
		}

		public MeasureUnit? Unit
		{
			get { return m_Unit; }
			set
			{
				if (value == m_Unit)
					return;

				m_Unit = value;
				OnPropertyChanged("Unit");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		internal TcpCompetitionInfo(Dispatcher owner)
		{
			m_Owner = owner;
		}

		private void OnPropertyChanged(string propertyName)
		{
			// No arguments are built when nobody listens.
			if (PropertyChanged == null)
				return;

			PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
			// Passes false, so with a context the handler is posted and the setter returns before
			// listeners run.
			if (m_Owner != null)
				m_Owner.FireEvent(PropertyChanged, this, args, false);
			else
				PropertyChanged(this, args);
		}

        internal void UpdateProperty(String name, String value)
        {
            // With ignoreCase true, "weight" and "WEIGHT" both reach the Weight setter.
            if (String.Compare(name, "Name", true) == 0)
            {
                Name = value;
            }
            else if (String.Compare(name, "Type", true) == 0)
            {
                // Converted values still pass through the setters, so an unchanged value raises no
                // notification.
                Type = value.ChangeType<CompetitionType?>();
            }
            else if (String.Compare(name, "Rules", true) == 0)
            {
                this.Rules = value.ChangeType<RulesType?>();
            }
            else if (String.Compare(name, "Status", true) == 0)
            {
                Status = value.ChangeType<CompetitionStatus?>();
            }
            else if (String.Compare(name, "Competitor", true) == 0)
            {
                Competitor = value;
            }
            else if (String.Compare(name, "Exercise", true) == 0)
            {
                this.Exercise = value.ChangeType<Exercise?>();
            }
            else if (String.Compare(name, "Repetitions", true) == 0)
            {
                Repetitions = value.ChangeType<bool?>();
            }
            else if (String.Compare(name, "PointsForTechnique", true) == 0)
            {
                PointsForTechnique = value.ChangeType<bool?>();
            }
            else if (String.Compare(name, "Weight", true) == 0)
            {
                // Weight and Unit use dedicated parsers instead of ChangeType.
                Weight = value.ParseNullableDecimal();
            }
            else if (String.Compare(name, "Unit", true) == 0)
            {
                Unit = value.ParseUnit();
            }
        }
    }
}
