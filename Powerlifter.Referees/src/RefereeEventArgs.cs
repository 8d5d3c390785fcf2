/*
 * Event data naming a referee by ID, function and number, optionally with a button, points and
 * named detail values.
 */
using System;
using System.Collections.Generic;

namespace Powerlifter.Referees
{
	public class RefereeEventArgs : EventArgs
	{
		public string ID { get; }
		public PersonFunction? Referee { get; }
		public int? Number { get; }
		public RefereeFlags? Button { get; }
		public Decimal? Points { get; }
		public Dictionary<string, decimal?> Details { get; }

		internal RefereeEventArgs(string id, PersonFunction? referee, int? number) 
		{
			ID = id;
			Referee = referee;
			Number = number;
		}

		internal RefereeEventArgs(string id, PersonFunction? referee, int? number, 
			RefereeFlags? button, Decimal? points, Dictionary<String, Decimal?> details)
		{
			ID = id;
			Referee = referee;
			Number = number;
			Button = button;
			Points = points;
			// Copies the details into a new case-insensitive dictionary, so later caller changes
			// don't show; keys differing only by case make Add throw, and null leaves Details
			// null.
			if (details != null)
			{
				Details = new Dictionary<string, decimal?>(StringComparer.OrdinalIgnoreCase);
				foreach (var pair in details)
					Details.Add(pair.Key, pair.Value);
			}
		}
	}
}
