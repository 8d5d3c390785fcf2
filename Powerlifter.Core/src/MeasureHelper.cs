/*
 * Maps measurement units to their groups, short symbols and display names, and parses unit text
 * back into a MeasureUnit. There are two kinds of lookup. GetUnitShortcut always reads the en-US
 * resource text, so ParseUnit matches the same symbols whatever the current culture. FormatGroup
 * and FormatUnit read the Messages properties without a fixed culture and are used for display
 * text. Each switch falls back to the enum name for a unit or group it does not list.
 */
using System;
using System.Globalization;
using System.Text;

namespace Powerlifter
{
	public static class MeasureHelper
	{
		/// <summary>
		/// A fixed culture for the shortcut lookups, so that parsing does not change with the
		/// user's language.
		/// </summary>
		private static readonly CultureInfo EN_US = CultureInfo.GetCultureInfo("en-US");


		/// <summary>
		/// Builds a new array on each call. Points, and any group not listed, yields an empty array
		/// rather than null.
		/// </summary>
		public static MeasureUnit[] GetUnits(MeasureGroup group)
		{
			switch (group)
			{
				case MeasureGroup.Weight:
				{
					return new MeasureUnit[]
					{
						MeasureUnit.Kilogram,
						MeasureUnit.Pound,
					};
					
				}
				case MeasureGroup.Distance:
				{
					return new MeasureUnit[]
					{
						MeasureUnit.Milimeter,
						MeasureUnit.Centimeter,
						MeasureUnit.Decimeter,
						MeasureUnit.Meter,
						MeasureUnit.Kilometer,
					};
				}
				case MeasureGroup.Time:
				{
					return new MeasureUnit[]
					{
						MeasureUnit.Milisecond,
						MeasureUnit.Second,
						MeasureUnit.Minute,
						MeasureUnit.Hour,
					};
				}
				default:
				{
					return new MeasureUnit[0];
				}
			}
		}

		/// <summary>
		/// Reads the short symbol from resources with en-US forced rather than the current UI
		/// culture. ParseUnit depends on this to recognise input symbols consistently.
		/// </summary>
		public static string GetUnitShortcut(MeasureUnit unit)
		{
			switch (unit)
			{
				case MeasureUnit.Kilogram:
				{
					return Properties.Messages.ResourceManager.GetString("UnitKg", EN_US);
				}
				case MeasureUnit.Pound:
				{
					return Properties.Messages.ResourceManager.GetString("UnitLb", EN_US);
				}
				case MeasureUnit.Milimeter:
				{
					return Properties.Messages.ResourceManager.GetString("UnitMm", EN_US);
				}
				case MeasureUnit.Centimeter:
				{
					return Properties.Messages.ResourceManager.GetString("UnitCm", EN_US);
				}
				case MeasureUnit.Decimeter:
				{
					return Properties.Messages.ResourceManager.GetString("UnitDcm", EN_US);
				}
				case MeasureUnit.Meter:
				{
					return Properties.Messages.ResourceManager.GetString("UnitM", EN_US);
				}
				case MeasureUnit.Kilometer:
				{
					return Properties.Messages.ResourceManager.GetString("UnitKm", EN_US);
				}
				case MeasureUnit.Milisecond:
				{
					return Properties.Messages.ResourceManager.GetString("UnitMs", EN_US);
				}
				case MeasureUnit.Second:
				{
					return Properties.Messages.ResourceManager.GetString("UnitSec", EN_US);
				}
				case MeasureUnit.Minute:
				{
					return Properties.Messages.ResourceManager.GetString("UnitMin", EN_US);
				}
				case MeasureUnit.Hour:
				{
					return Properties.Messages.ResourceManager.GetString("UnitH", EN_US);
				}
				// Units not listed fall back to their enum name, which ParseUnit already accepts
				// through Enum.TryParse.
				default:
				{
					return unit.ToString();
				}
			}
		}

		/// <summary>
		/// Tries three matches in turn, each case-insensitive. First it tries the enum name, such
		/// as "meter". Next it tries the en-US shortcut of every unit. For Kilogram and Pound only,
		/// it finally tries that shortcut with a trailing "s". The first unit in enum order that
		/// matches wins, and no match gives null.
		/// </summary>
		public static MeasureUnit? ParseUnit(this string unit)
		{
			// Empty text yields null, which lets MeasureValue.Parse fall back to its default unit.
			if (unit.IsEmpty())
			{
				return null;
			}

			if (Enum.TryParse(unit, true, out MeasureUnit mu))
			{
				return mu;
			}

			// Enum.GetValues walks every declared unit, so a new unit is matched here as soon as
			// GetUnitShortcut knows its symbol.
			foreach (var item in Enum.GetValues(typeof(MeasureUnit)))
			{
				var u = (MeasureUnit)item;
				var sc = MeasureHelper.GetUnitShortcut(u);

				if (String.Compare(sc, unit, true) == 0)
				{
					return u;
				}

				// The plural symbol is accepted only for the two weight units. Changing sc here is
				// harmless because the next iteration recomputes it.
				if (u == MeasureUnit.Pound || u == MeasureUnit.Kilogram)
				{
					sc += "s";

					if (String.Compare(sc, unit, true) == 0)
					{
						return u;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the localized heading for a unit group. Points has no units in GetUnits but
		/// still gets a title here.
		/// </summary>
		public static string FormatGroup(MeasureGroup group)
		{
			switch (group)
			{
				case MeasureGroup.Weight:
				{
					return Properties.Messages.UnitWeight;
				}
				case MeasureGroup.Distance:
				{
					return Properties.Messages.UnitDistance;
				}
				case MeasureGroup.Time:
				{
					return Properties.Messages.UnitTime;
				}
				case MeasureGroup.Points:
				{
					return Properties.Messages.PointsTitle;
				}
				default:
				{
					return group.ToString();
				}
			}
		}

		public static string FormatUnit(this MeasureUnit unit)
		{
			return unit.FormatUnit(false, false);
		}

		/// <summary>
		/// Gives the short symbol when useLongName is false; usePlural is fixed to false.
		/// </summary>
		public static string FormatUnit(this MeasureUnit unit, bool useLongName)
		{
			return unit.FormatUnit(useLongName, false);
		}

		/// <summary>
		/// usePlural only matters together with useLongName, and short symbols have no plural form.
		/// For example, Meter with (true, true) returns UnitMeters, while (false, true) returns
		/// UnitM.
		/// </summary>
		public static string FormatUnit(this MeasureUnit unit, bool useLongName,bool usePlural)
		{
			switch (unit)
			{
				case MeasureUnit.Kilogram:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitKg;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitKilogram;
						}
						else
						{
							return Properties.Messages.UnitKilograms;
						}
					}
				}
				case MeasureUnit.Pound:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitLb;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitPound;
						}
						else
						{
							return Properties.Messages.UnitPounds;
						}
					}
				}
				case MeasureUnit.Milimeter:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitMm;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitMilimeter;
						}
						else
						{
							return Properties.Messages.UnitMilimeters;
						}
					}
				}
				case MeasureUnit.Centimeter:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitCm;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitCentimeter;
						}
						else
						{
							return Properties.Messages.UnitCentimeters;
						}
					}
				}
				case MeasureUnit.Decimeter:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitDcm;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitDecimeter;
						}
						else
						{
							return Properties.Messages.UnitDecimeters;
						}
					}
				}
				case MeasureUnit.Meter:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitM;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitMeter;
						}
						else
						{
							return Properties.Messages.UnitMeters;
						}
					}
				}
				case MeasureUnit.Kilometer:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitKm;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitKilometer;
						}
						else
						{
							return Properties.Messages.UnitKilometers;
						}
					}
				}
				case MeasureUnit.Milisecond:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitMs;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitMilisecond;
						}
						else
						{
							return Properties.Messages.UnitMiliseconds;
						}
					}
				}
				case MeasureUnit.Second:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitSec;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitSecond;
						}
						else
						{
							return Properties.Messages.UnitSeconds;
						}
					}
				}
				case MeasureUnit.Minute:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitMin;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitMinute;
						}
						else
						{
							return Properties.Messages.UnitMinutes;
						}
					}
				}
				case MeasureUnit.Hour:
				{
					if (useLongName == false)
					{
						return Properties.Messages.UnitH;
					}
					else
					{
						if (usePlural == false)
						{
							return Properties.Messages.UnitHour;
						}
						else
						{
							return Properties.Messages.UnitHours;
						}
					}
				}
				// Unknown units print their enum name, matching GetUnitShortcut's fallback.
				default:
				{
					return unit.ToString();
				}
			}
		}
	}
}
