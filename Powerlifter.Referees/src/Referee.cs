/*
 * Implements INotifyPropertyChanged by posting each notification through the Dispatcher; a null
 * name list raises one notification per name from Utils.GetPropertiesNames.
 */
using System;
using System.ComponentModel;

namespace Powerlifter.Referees
{
	public abstract class Referee : Dispatcher, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertiesChanged()
		{
			OnPropertyChanged(null);
		}

		protected void OnPropertyChanged(params string[] propertyNames)
		{
			if (PropertyChanged == null)
				return;

			if (propertyNames == null)
				propertyNames = Utils.GetPropertiesNames(this);

			foreach (String pname in propertyNames)
			{
				FireEvent(PropertyChanged, new PropertyChangedEventArgs(pname), false);
			}
		}
	}
}
