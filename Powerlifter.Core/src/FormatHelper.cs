/*
 * Turns time spans, arbitrary values, person and club names, competition enums and exercise flag
 * combinations into display text, mostly by looking up localized strings in the Messages resource.
 * The shorter overloads forward to the fuller ones with fixed defaults. For an enum value that has
 * no mapping, most methods fall back to the enum name, but some return null or an empty string.
 * Exercise text is built by testing each flag bit of an Exercise value in a fixed order.
 * FormatEvent and FormatInEvent build on FormatExercise and FormatInExercise, which in turn call
 * FormatExerciseVariant and FormatTotal. The class has no fields, so calls share no state and can
 * be made in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
using Powerlifter.Properties;

namespace Powerlifter
{
	public class FormatHelper
	{
		/// <summary>
		/// The private constructor stops code outside the class from creating instances, because
		/// every member is static.
		/// </summary>
		private FormatHelper() { }

		#region Formátování času

		/// <summary>
		/// Formátuje čas jako textový řetězec ve tvaru "mm:ss", nebo "ss.s", pokud je čas kratší než 10 sekund.
		/// Pokud je čas kratší než zadaný limit a není nulový, tak se zobrazuje s přesností desetin sekundy.
		/// </summary>
		/// <param name="time">Formátovaný čas.</param>
		public static string FormatTime(TimeSpan time)
		{
			// With the 10-second limit, 0:09.4 gives "9.4" and 0:12.4 gives "0:13".
			return FormatTime(time, 10);
		}

		/// <summary>
		/// A null msLimit always selects the "m:ss" branch. A zero span also takes that branch and
		/// prints "0:00" whatever the limit is.
		/// </summary>
		public static string FormatTime(TimeSpan time, int? msLimit)
		{
			if (msLimit != null && time.TotalSeconds < msLimit && time != TimeSpan.Zero)
			{
				// Zaokrouhlení na desetiny.
				int s = (int)Math.Floor(time.TotalSeconds);
				// Tenths are rounded up from the millisecond component. For 3.010 s, 10 ms gives
				// Ceiling(0.1) = 1, so the result is "3.1".
				int ds = (int)Math.Ceiling(time.Milliseconds / 100d);
				// Rounding up can reach ten tenths. For 9.950 s, s = 9 and ds = Ceiling(9.5) = 10,
				// which carries to s = 10, ds = 0, giving "10.0".
				if (ds >= 10) { s++; ds -= 10; }
				return s.ToString("N0") + "." + ds.ToString("N0");
			}
			else
			{
				// Rozdělení na minuty a vteřiny.
				int m = (int)Math.Floor(time.TotalMinutes);
				// Any leftover milliseconds round the seconds up, so 1:23.001 shows "1:24".
				int s = time.Seconds + ((time.Milliseconds > 0) ? 1 : 0);
				// Carry for the round-up at a minute boundary: 1:59.2 gives m = 1, s = 60, which
				// becomes m = 2, s = 0, so "2:00".
				if (s >= 60) { m++; s -= 60; }
				// N0 applies the current culture's group separator to large minute counts. PadLeft
				// keeps two second digits, so 65 s becomes "1:05".
				return m.ToString("N0") + ":" + s.ToString("N0").PadLeft(2, '0');
			}
		}
		#endregion

		#region Formátování obecných hodnot
		/// <summary>
		/// With a null errorValue, any formatting failure comes back as null.
		/// </summary>
		public static string FormatValue(object value, string format)
		{
			return FormatValue(value, format, null);
		}

		public static string FormatValue(object value, string format, string errorValue)
		{
			// A null value gives null whatever the format is. An empty format gives plain ToString
			// without culture control.
			if (value == null) { return null; }
			if (Strings.IsEmpty(format))
			{
				return value.ToString();
			}
			try
			{
				// Pokud je "value" typu 'Nullable', tak převod na "Nullable.Value".
				Type type = value.GetType();
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
				{
					Type innerType = type.GetGenericArguments()[0];
					value = value.ChangeType(innerType);
					if (value == null) { return null; }
				}
				// Pokud je "format" string formátu '{0:X}' (vlastní) tak použít "string.Format".
				if (format.IndexOfAny(new char[] { '{', '}' }) >= 0)
				{
					// A format containing a brace is treated as a composite pattern with the value
					// as argument {0}. For example, "{0:N2} kg" with 12.5 gives "12.50 kg", with
					// the current culture's decimal separator.
					return string.Format(format, value);
				}
				// Jinak zpracování jako standardní ("D", "2", "E" apod.).
				else if (value is IFormattable)
				{
					// A standard or custom format such as "N2" or "0.0" is applied directly, using
					// the current culture.
					return ((IFormattable)value).ToString(format, CultureInfo.CurrentCulture);
				}
				else
				{
					// A value that cannot take a format string ignores the format entirely.
					return value.ToString();
				}
			}
			catch
			{
				// Any exception lands here, for example the FormatException from a pattern like
				// "{1}" that refers to a missing argument, so callers get errorValue instead of a
				// throw.
				return errorValue;
			}
		}
		#endregion

		#region Formátování soutěžících
		/// <summary>
		/// Builds "LASTNAME First, Title" from whatever parts ImportHelper.ParseName finds,
		/// skipping missing parts together with their separators. For example, parts last "ab",
		/// first "Cd", title "Ef" give "AB Cd, Ef".
		/// </summary>
		public static string FormatCompetitorName(string name)
		{
			// Null and empty input come back unchanged, without parsing.
			if (Strings.IsEmpty(name)) { return name; }
			string firstName, lastName, titleName;
			ImportHelper.ParseName(name, out firstName, out lastName, out titleName);
			// ToUpper uses the current culture. A null last name leaves name null, which the
			// separator tests below rely on.
			name = lastName?.ToUpper();
			if (!Strings.IsEmpty(firstName))
			{
				// When name is still null, string concatenation treats it as empty, so the first
				// name stands alone with no leading space.
				name = name + (name != null ? " " : "") + firstName;
			}
			if (!Strings.IsEmpty(titleName))
			{
				// The title is joined with ", ", or stands alone if nothing came before it.
				name = name + (name != null ? ", " : "") + titleName;
			}
			return name;
		}

		/// <summary>
		/// Builds a club abbreviation of at most six characters, including any "-x" suffix. It
		/// starts with an optional short leading code, then adds either the start of a one-word
		/// name or the initials of several words.
		/// </summary>
		public static string MakeClubShortcut(string name)
		{
			if (Strings.IsEmpty(name)) { return name; }
			StringBuilder shortcut = new StringBuilder();
			// Pokud je na začátku nějaký celý kód (oblast), tak finální zkratka bude jeho prvek.
			int areaCodeEndPos = name.IndexOfWhitespace();
			// A first word of 1 to 3 characters before the first whitespace becomes the start of
			// the abbreviation and is removed from the name. For example, "AB Iron Team" gives
			// shortcut "AB" and name "Iron Team".
			if (areaCodeEndPos > 0 && areaCodeEndPos < 4)
			{
				shortcut.Append(name.Substring(0, areaCodeEndPos));
				name = name.Substring(areaCodeEndPos + 1);
			}
			string suffix = null;
			// Pokud je na konci číslice nebo jednopísmenná "varianta", tak ji rozpoznat (ber ji jako rozlišení kroužků) a oddělit.
			int suffixStartPos = name.LastIndexOfAny(new char[] { '-', ' ' });
			// The separator must be past the first character and not the last, so a trailing '-'
			// or space is never split off.
			if (suffixStartPos > 0 && suffixStartPos < name.Length - 1)
			{
				suffix = name.Substring(suffixStartPos + 1).Extract(true, true);
				// If Extract yields null, an empty string or one character, the name is cut before
				// the separator. A longer result keeps the name whole and drops the suffix.
				if (suffix != null && suffix.Length > 1) { suffix = null; }
				else { name = name.Substring(0, suffixStartPos); }
			}
			// "LastWord" je true, pokud už bylo první písmeno aktuálního slova použito.
			bool lastWord = false;
			// The room left for letters is 6 minus the suffix and its dash. A one-character suffix
			// leaves 4, and no suffix leaves 6.
			int maxLen = 6 - ((suffix != null) ? (suffix.Length + 1) : 0);
			// This branch needs both no area code and no whitespace anywhere in the original name.
			// Then "Ironclub" becomes "Ironcl".
			if (shortcut.Length == 0 && areaCodeEndPos < 0)
			{
				// Pokud název neobsahuje mezeru, tak zkratka je celý název nebo jeho začátek.
				shortcut.Append((maxLen >= name.Length) ? name : name.Substring(0, maxLen));
			}
			else
			{
				// The initials loop also runs when the name has an area code, or when its first
				// whitespace is at position 0 or at 4 or later. The area code characters already
				// in the builder count toward maxLen.
				foreach (char ch in name)
				{
					// Do zkratky se bere první písmeno každého slova.
					if (Char.IsLetter(ch))
					{
						// Only the first letter of each word is taken. For the name "Iron Team",
						// the loop appends 'I' and 'T', so "AB" becomes "ABIT".
						if (!lastWord)
						{
							shortcut.Append(ch);
							lastWord = true;
						}
					}
					else if (!Char.IsDigit(ch))
					{
						// Digits neither start a word nor end one. Any other non-letter, such as a
						// space, '-' or '.', starts a new word.
						lastWord = false;
					}
					// The limit is checked after each append, and an area code has at most 3
					// characters, so the builder never grows past maxLen.
					if (shortcut.Length >= maxLen) { break; }
				}
			}
			if (suffix != null)
			{
				// For example, "ABIT" with suffix "2" becomes "ABIT-2", which is six characters.
				shortcut.Append('-').Append(suffix);
			}
			return shortcut.ToString();
		}
		#endregion

		#region Formátování osob
		public static string FormatSex(Sex? sex)
		{
			return FormatSex(sex, false);
		}

		/// <summary>
		/// Null, or any Sex value other than Male or Female, gives an empty string.
		/// </summary>
		public static string FormatSex(Sex? sex, bool useLongName)
		{
			if (sex == Sex.Male) { return (!useLongName) ? Messages.MenShort : Messages.Men; }
			if (sex == Sex.Female) { return (!useLongName) ? Messages.WomenShort : Messages.Women; }
			return String.Empty;
		}

		public static string FormatDayPart(DayPart? dayPart)
		{
			if (dayPart == DayPart.Forenoon) { return Messages.DayPartForenoon; }
			if (dayPart == DayPart.Afternoon) { return Messages.DayPartAfternoon; }
			if (dayPart == DayPart.Evening) { return Messages.DayPartEvening; }
			// An unmapped but non-null part of day shows its enum name. Null shows an empty
			// string.
			if (dayPart != null) { return dayPart.ToString(); }
			return String.Empty;
		}
		#endregion

		#region Formátování záznamů
		/// <summary>
		/// Maps a record's status to its attempt-style text. Declared shows the literal "?", and
		/// unmapped values show the enum name.
		/// </summary>
		public static string FormatRecordStatus(RecordStatus? status)
		{
			if (status == null) { return null; }
			switch (status)
			{
				case RecordStatus.Declared: return "?";
				case RecordStatus.GoodLift: return Messages.AttemptGoodLift;
				case RecordStatus.NoLift: return Messages.AttemptNoLift;
				case RecordStatus.Disqualified: return Messages.CompetitorStatusDisqualifiedShort;
				case RecordStatus.Doping: return Messages.CompetitorStatusDoping;
			}
			return status.ToString();
		}

		/// <summary>
		/// Null gives null, and unmapped values fall back to the enum name.
		/// </summary>
		public static string FormatRecordStatus(RecordEvidenceStatus? status)
		{
			if (status == null) { return null; }
			switch (status)
			{
				case RecordEvidenceStatus.Current: return Messages.RecordStatusCurrent;
				case RecordEvidenceStatus.Past: return Messages.RecordStatusPast;
				case RecordEvidenceStatus.Rules: return Messages.RecordStatusRules;
				case RecordEvidenceStatus.Disqualification: return Messages.RecordStatusDisqualification;
				case RecordEvidenceStatus.Doping: return Messages.RecordStatusDoping;
			}
			return status.ToString();
		}

		/// <summary>
		/// Zformátuje úroveň rekordu.
		/// </summary>
		/// <param name="level">Zformátovaný údaj.</param>
		/// <param name="sport">Sport.</param>
		/// <param name="mode">Režim (' 0 = plný; 1 = krátký; 2 = zkratka;).</param>
		/// <returns>Zformátovaný řetězec.</returns>
		public static string FormatRecordLevel(RecordLevel? level, CompetitionType? sport = null, int mode = 0)
		{
			// A mode other than 1 or 2 (including negative values) gives the long text. Mode 2
			// gives the shortcut.
			if (level == null) { return null; }
			switch (level)
			{
				case RecordLevel.Personal:
					return (mode == 2) ? Messages.RecordLevelPersonalShortcut : ((mode == 1) ? Messages.RecordLevelPersonal : Messages.RecordLevelPersonalLong);
				case RecordLevel.Season:
					return (mode == 2) ? Messages.RecordLevelSeasonShortcut : ((mode == 1) ? Messages.RecordLevelSeason : Messages.RecordLevelSeasonLong);
				case RecordLevel.Club:
					return (mode == 2) ? Messages.RecordLevelClubShortcut : ((mode == 1) ? Messages.RecordLevelClub : Messages.RecordLevelClubLong);
				case RecordLevel.Meeting:
					// Only meeting records have sport-specific wording. For athletics, the full
					// and short modes use their own texts, while the shortcut (mode 2) stays
					// shared.
					if (sport == CompetitionType.Athletics && mode != 2) { return (mode == 1) ? Messages.RecordLevelMeeting_Athletics : Messages.RecordLevelMeetingLong_Athletics; }
					return (mode == 2) ? Messages.RecordLevelMeetingShortcut : ((mode == 1) ? Messages.RecordLevelMeeting : Messages.RecordLevelMeetingLong);
				case RecordLevel.National:
					return (mode == 2) ? Messages.RecordLevelNationalShortcut : ((mode == 1) ? Messages.RecordLevelNational : Messages.RecordLevelNationalLong);
				case RecordLevel.Regional:
					return (mode == 2) ? Messages.RecordLevelRegionalShortcut : ((mode == 1) ? Messages.RecordLevelRegional : Messages.RecordLevelRegionalLong);
				case RecordLevel.Continental:
					return (mode == 2) ? Messages.RecordLevelContinentalShortcut : ((mode == 1) ? Messages.RecordLevelContinental : Messages.RecordLevelContinentalLong);
				case RecordLevel.World:
					return (mode == 2) ? Messages.RecordLevelWorldShortcut : ((mode == 1) ? Messages.RecordLevelWorld : Messages.RecordLevelWorldLong);
				case RecordLevel.Olympic:
					return (mode == 2) ? Messages.RecordLevelOlympicShortcut : ((mode == 1) ? Messages.RecordLevelOlympic : Messages.RecordLevelOlympicLong);
			}
			return level.ToString();
		}
		#endregion

		#region Formátování soutěží
		public static string FormatCompetitionLevel(CompetitionLevel? level)
		{
			return FormatCompetitionLevel(level, false, String.Empty);
		}

		/// <summary>
		/// emptyValue is returned only for null. An unmapped non-null level shows its enum name.
		/// </summary>
		public static string FormatCompetitionLevel(CompetitionLevel? level, bool plural, string emptyValue)
		{
			if (level == CompetitionLevel.Propagation) { return (plural) ? Messages.LevelPropagationPlural : Messages.LevelPropagation; }
			if (level == CompetitionLevel.Cup) { return (plural) ? Messages.LevelCupPlural : Messages.LevelCup; }
			if (level == CompetitionLevel.SmallArea) { return (plural) ? Messages.LevelSmallAreaPlural : Messages.LevelSmallArea; }
			if (level == CompetitionLevel.LargeArea) { return (plural) ? Messages.LevelLargeAreaPlural : Messages.LevelLargeArea; }
			if (level == CompetitionLevel.Country) { return (plural) ? Messages.LevelCountryPlural : Messages.LevelCountry; }
			if (level == CompetitionLevel.Europe) { return (plural) ? Messages.LevelEuropePlural : Messages.LevelEurope; }
			if (level == CompetitionLevel.World) { return (plural) ? Messages.LevelWorldPlural : Messages.LevelWorld; }
			if (level == CompetitionLevel.WorldGames) { return (plural) ? Messages.LevelWorldGamesPlural : Messages.LevelWorldGames; }
			if (level == CompetitionLevel.OlympicGames) { return (plural) ? Messages.LevelOlympicGamesPlural : Messages.LevelOlympicGames; }
			if (level == CompetitionLevel.NationalLeague) { return (plural) ? Messages.LevelNationalLeaguePlural : Messages.LevelNationalLeague; }
			if (level == CompetitionLevel.ExtraLeague) { return (plural) ? Messages.LevelExtraLeaguePlural : Messages.LevelExtraLeague; }
			if (level != null) { return level.ToString(); }
			return emptyValue;
		}

		/// <summary>
		/// Raw is tested first, so a value with both Raw and EQ set gives only "RAW". Null, or
		/// neither flag, gives an empty string. useLongName affects only the equipped label.
		/// </summary>
		public static string FormatCompetitionFlags(CompetitionFlags? flags, bool useLongName)
		{
			string text = String.Empty;
			if (flags != null && (flags.Value & CompetitionFlags.Raw) == CompetitionFlags.Raw)
			{
				text += "RAW";
			}
			else if (flags != null && (flags.Value & CompetitionFlags.EQ) == CompetitionFlags.EQ)
			{
				text += ((text.Length > 0) ? ", " : "") + ((useLongName == true) ? "EQUIPPED" : "EQUIP");
			}
			return text;
		}
		#endregion

		#region Formátování soutěžících
		public static string FormatCompetitorStatus(CompetitorStatus status)
		{
			return FormatCompetitorStatus(status, false);
		}

		/// <summary>
		/// Only Success, Out and Disqualified have short forms. The other mapped statuses ignore
		/// useLongName.
		/// </summary>
		public static string FormatCompetitorStatus(CompetitorStatus status, bool useLongName)
		{
			switch (status)
			{
				case CompetitorStatus.Nominated: return Messages.CompetitorStatusNominated;
				case CompetitorStatus.Registered: return Messages.CompetitorStatusRegistered;
				case CompetitorStatus.Excused: return Messages.CompetitorStatusExcused;
				case CompetitorStatus.Success: return (!useLongName) ? Messages.CompetitorStatusSuccessShort : Messages.CompetitorStatusSuccess;
				case CompetitorStatus.Out: return (!useLongName) ? Messages.CompetitorStatusOutShort : Messages.CompetitorStatusOut;
				case CompetitorStatus.Disqualified: return (!useLongName) ? Messages.CompetitorStatusDisqualifiedShort : Messages.CompetitorStatusDisqualified;
				case CompetitorStatus.Doping: return Messages.CompetitorStatusDoping;
			}
			// Unlike the record formatters, an unmapped status gives null rather than the enum
			// name.
			return null;
		}

		public static string FormatAttemptStatus(AttemptStatus status)
		{
			switch (status)
			{
				case AttemptStatus.ToDeclare: return Messages.AttemptToDeclare;
				case AttemptStatus.Declared: return Messages.AttemptDeclared;
				case AttemptStatus.GoodLift: return Messages.AttemptGoodLift;
				case AttemptStatus.NoLift: return Messages.AttemptNoLift;
				case AttemptStatus.Refused: return Messages.AttemptRefused;
			}
			// An unmapped attempt status gives null.
			return null;
		}

		public static string FormatEventStatus(EventStatus status)
		{
			return FormatEventStatus(status, false);
		}

		public static string FormatEventStatus(EventStatus status, bool useLongName)
		{
			switch (status)
			{
				case EventStatus.Success: return (!useLongName) ? Messages.CompetitorStatusSuccessShort : Messages.CompetitorStatusSuccess;
				case EventStatus.Out: return (!useLongName) ? Messages.CompetitorStatusOutShort : Messages.CompetitorStatusOut;
				// The short form of Refused is the literal "#". The long forms reuse the
				// competitor and attempt texts.
				case EventStatus.Refused: return (!useLongName) ? "#" : Messages.AttemptRefused;
				case EventStatus.Disqualified: return (!useLongName) ? Messages.CompetitorStatusDisqualifiedShort : Messages.CompetitorStatusDisqualified;
				case EventStatus.DoNotStart: return (!useLongName) ? Messages.EventStatusDoNotStartShort : Messages.EventStatusDoNotStart;
				case EventStatus.DoNotFinish: return (!useLongName) ? Messages.EventStatusDoNotFinishShort : Messages.EventStatusDoNotFinish;
			}
			// An unmapped event status gives null.
			return null;
		}
		#endregion

		#region Formátování výkonů
		public static string FormatWeightClass(decimal? weightClass)
		{
			return FormatWeightClass(weightClass, null, String.Empty);
		}

		/// <summary>
		/// The class is shown to one decimal with FormatNumber, followed by the unit when one is
		/// given. Positive values get a leading "+", so 120 becomes "+" followed by
		/// FormatNumber(120, 1).
		/// </summary>
		public static string FormatWeightClass(decimal? weightClass, MeasureUnit? unit, string nullValue)
		{
			if (weightClass < 0) { return Numbers.FormatNumber(weightClass.Value, 1) + ((unit != null) ? (" " + MeasureHelper.FormatUnit(unit.Value)) : String.Empty); }
			if (weightClass > 0) { return "+" + Numbers.FormatNumber(weightClass.Value, 1) + ((unit != null) ? (" " + MeasureHelper.FormatUnit(unit.Value)) : String.Empty); }
			// Null and zero both reach this point, because lifted comparisons with null are false.
			// The unit is appended only to a non-empty nullValue.
			if (!String.IsNullOrEmpty(nullValue) && unit != null) { return nullValue + ' ' + MeasureHelper.FormatUnit(unit.Value); }
			return nullValue;
		}

		/// <summary>
		/// Null or None gives an empty string. Otherwise the text comes from the resource key
		/// "Variant" plus the enum name.
		/// </summary>
		public static string FormatExerciseVariant(ExerciseVariant? v, bool useLongName, bool useIn)
		{
			if (v == null || v == ExerciseVariant.None) { return String.Empty; }
			// With useIn, the "InVariant…" key is tried first, and the plain "Variant…" key is
			// used when that lookup yields null.
			string text = (!useIn) ? (ResUtils.GetString(Messages.ResourceManager, "Variant" + v.ToString())) :
				(ResUtils.GetString(Messages.ResourceManager, "InVariant" + v.ToString()) ?? ResUtils.GetString(Messages.ResourceManager, "Variant" + v.ToString()));
			if (useLongName) return text;
			// The short form keeps each letter or digit that is uppercase or starts a word,
			// uppercased. For example, "Close grip" gives "CG", and "Close-Grip Paused" gives
			// "CGP".
			StringBuilder shortcut = new StringBuilder();
			char? lastChar = null;
			foreach (char ch in text)
			{
				if (Char.IsLetterOrDigit(ch))
				{
					if (Char.IsUpper(ch) || lastChar == null || !Char.IsLetterOrDigit(lastChar.Value))
					{
						shortcut.Append(Char.ToUpper(ch));
					}
					// Ostatní písmena jsou ignorována.
				}
				// lastChar tracks every character, including separators, so the next letter after
				// a space or '-' counts as the start of a word.
				lastChar = ch;
			}
			return shortcut.ToString();
		}

		public static string FormatExercise(Exercise? exercise, ExerciseVariant? variant)
		{
			return FormatExercise(exercise, variant, false, true);
		}

		public static string FormatExercise(Exercise? exercise, ExerciseVariant? variant, bool useLongNames)
		{
			return FormatExercise(exercise, variant, useLongNames, true);
		}

		/// <summary>
		/// With flagsAsList false, known multi-lift combinations become total labels, and any
		/// variant is then not shown. Otherwise each set flag is listed.
		/// </summary>
		public static string FormatExercise(Exercise? exercise, ExerciseVariant? variant, bool useLongNames, bool flagsAsList)
		{
			if (exercise == null || exercise == Exercise.None) { return String.Empty; }
			if (!flagsAsList)
			{
				// These totals use FormatTotal's long form whatever useLongNames says.
				if (exercise == Exercise.Powerlifting) { return FormatTotal(3); }
				if (exercise == Exercise.Weightlifting) { return FormatTotal(2); }
				if (exercise == Exercise.Tetrathlon) { return FormatTotal(4); }
				// A combination that ExerciseList.All does not contain is treated as a total when
				// ExerciseList.ToArray splits it into more than one exercise. A single exercise
				// falls through to the list.
				if (!Enumerable.Contains(ExerciseList.All, exercise.Value))
				{
					int count = ExerciseList.ToArray(exercise.Value).Length;
					if (count > 1)
					{
						return FormatTotal(count);
					}
				}
			}
			// Flags are listed in a fixed order (squat, bench, deadlift, snatch, clean and jerk,
			// press, triple jump, medicine ball throw) and joined with ", ". For example,
			// Squat|Deadlift in short form gives the SQ text, ", ", then the DL text.
			StringBuilder text = new StringBuilder();
			if ((exercise.Value & Exercise.Squat) == Exercise.Squat) { text.Append((useLongNames) ? Messages.Squat : Messages.SQ); }
			if ((exercise.Value & Exercise.Benchpress) == Exercise.Benchpress) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.Benchpress : Messages.BP); }
			if ((exercise.Value & Exercise.Deadlift) == Exercise.Deadlift) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.Deadlift : Messages.DL); }
			if ((exercise.Value & Exercise.Snatch) == Exercise.Snatch) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.Snatch : Messages.SN); }
			if ((exercise.Value & Exercise.CleanJerk) == Exercise.CleanJerk) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.CleanJerk : Messages.CJ); }
			if ((exercise.Value & Exercise.Press) == Exercise.Press) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.Press : Messages.PR); }
			if ((exercise.Value & Exercise.TripleJump) == Exercise.TripleJump) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.TripleJump : Messages.TJ); }
			if ((exercise.Value & Exercise.MedicineBallThrow) == Exercise.MedicineBallThrow) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.MedicineBallThrow : Messages.MBT); }
			if (variant != null)
			{
				string varText = variant!=null ? FormatExerciseVariant(variant, useLongNames, false) : null;
				if (varText != null && varText.Length > 0)
				{
					// The variant is joined with a space in long form and a hyphen in short form.
					// For example, a bench press with a close-grip variant gives the BP text
					// followed by "-CG".
					text.Append((useLongNames) ? ' ' : '-').Append(varText);
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// Mirrors FormatExercise with the "In…" texts. Short forms are built as Messages.In, a
		/// space and the abbreviation, while squat always uses InSquat.
		/// </summary>
		public static string FormatInExercise(Exercise? exercise, ExerciseVariant? variant, bool useLongNames)
		{
			if (exercise == null || exercise == Exercise.None) { return String.Empty; }
			StringBuilder text = new StringBuilder();
			if ((exercise.Value & Exercise.Squat) == Exercise.Squat) { text.Append(Messages.InSquat); }
			if ((exercise.Value & Exercise.Benchpress) == Exercise.Benchpress) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.InBench : (Messages.In + " " + Messages.BP)); }
			if ((exercise.Value & Exercise.Deadlift) == Exercise.Deadlift) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.InDeadlift : (Messages.In + " " + Messages.DL)); }
			if ((exercise.Value & Exercise.Snatch) == Exercise.Snatch) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.InSnatch : (Messages.In + " " + Messages.SN)); }
			if ((exercise.Value & Exercise.CleanJerk) == Exercise.CleanJerk) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.InCleanJerk : (Messages.In + " " + Messages.CJ)); }
			if ((exercise.Value & Exercise.Press) == Exercise.Press) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.InPress : (Messages.In + " " + Messages.PR)); }
			if ((exercise.Value & Exercise.TripleJump) == Exercise.TripleJump) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.InTripleJump : (Messages.In + " " + Messages.TJ)); }
			if ((exercise.Value & Exercise.MedicineBallThrow) == Exercise.MedicineBallThrow) { if (text.Length > 0) { text.Append(", "); } text.Append((useLongNames) ? Messages.InMedicineBallThrow : (Messages.In + " " + Messages.MBT)); }
			if (variant != null)
			{
				string varText = variant != null ? FormatExerciseVariant(variant, useLongNames, true) : null;
				if (varText != null && varText.Length > 0)
				{
					// Variant text comes from the "InVariant…" resource keys, falling back to
					// "Variant…".
					text.Append((useLongNames) ? ' ' : '-').Append(varText);
				}
			}
			return text.ToString();
		}

		public static string FormatTotal(int eventsCount)
		{
			return FormatTotal(eventsCount, null, true);
		}

		/// <summary>
		/// PushPull and Athletics override the count. Any other exercise value is ignored and only
		/// eventsCount matters.
		/// </summary>
		public static string FormatTotal(int eventsCount, Exercise? exercises, bool useLongNames)
		{
			if (exercises != null)
			{
				if (exercises == Exercise.PushPull) { return (useLongNames) ? Messages.PushPull : Messages.PP; }
				if (exercises == Exercise.Athletics) { return Messages.Athletics; }
			}
			// The short form appends the count only above 1. For example, 3 gives the TOT text
			// followed by "3", and 1 or 0 gives the TOT text alone.
			if (!useLongNames) { return Messages.TOT + ((eventsCount > 1) ? eventsCount.ToString() : String.Empty); }
			// Only the counts 2, 3, 4, 5, 7 and 10 have their own long text. Any other count, such
			// as 6, uses the generic Total.
			switch (eventsCount)
			{
				case 2: return Messages.Total2;
				case 3: return Messages.Total3;
				case 4: return Messages.Total4;
				case 5: return Messages.Total5;
				case 7: return Messages.Total7;
				case 10: return Messages.Total10;
			}
			return Messages.Total;
		}

		public static string FormatInTotal(int eventsCount)
		{
			return FormatInTotal(eventsCount, null);
		}

		/// <summary>
		/// Uses the same count table as FormatTotal, with "In…" wording and no short form.
		/// </summary>
		public static string FormatInTotal(int eventsCount, Exercise? exercises)
		{
			if (exercises != null)
			{
				if (exercises == Exercise.PushPull) { return Messages.InPushPull; }
				if (exercises == Exercise.Athletics) { return Messages.InAthletics; }
			}
			switch (eventsCount)
			{
				case 2: return Messages.InTotal2;
				case 3: return Messages.InTotal3;
				case 4: return Messages.InTotal4;
				case 5: return Messages.InTotal5;
				case 7: return Messages.InTotal7;
				case 10: return Messages.InTotal10;
			}
			return Messages.InTotal;
		}

		public static string FormatEvent(Exercise exercise, ExerciseVariant? variant, bool repetitions, decimal? weight, MeasureUnit? unit, bool isPercent, bool useLongNames)
		{
			// Osvojil jsem:
			// - 20 kg v dřepu
			// - 15 kg na jedno opakování v benchpressu
			// - na rameno s min. +90 kg v nadhozu
			int minPct = 100;
			// Without repetitions only the exercise text is returned, and weight, unit and
			// isPercent are ignored.
			string exText = FormatExercise(exercise, variant, useLongNames);
			if (!repetitions) { return exText; }
			if (useLongNames)
			{
				string umText = (unit != null) ? MeasureHelper.FormatUnit(unit.Value) : String.Empty;
				// Weights below minPct (100) take " s ", and 100 or more take " se ". N0 rounds to
				// whole units, so 62.4 shows "62". A percentage is followed by the body-weight
				// label instead of the unit. A null weight still ends with " na opakování".
				return exText + ((weight == null) ? "" : ((weight < minPct) ? " s " : " se ") + weight.Value.ToString("N0") + ((isPercent) ? ("% " + Messages.BWDotted) : umText)) + " na opakování";
			}
			else
			{
				// The short form has no spaces. A null weight appends "-op", and 15 % appends
				// "15%".
				return exText + ((weight == null) ? "-op" : weight.Value.ToString("N0") + ((isPercent) ? "%" : ""));
			}
		}

		public static string FormatInEvent(Exercise exercise, ExerciseVariant? variant, bool repetitions, decimal? weight, MeasureUnit? unit, bool isPercent, bool useLongNames)
		{
			// Osvojil jsem:
			// - 20 kg v dřepu
			// - 15 kg na jedno opakování v benchpressu
			// - na rameno s min. +90 kg v nadhozu
			int minPct = 100;
			string exText = FormatInExercise(exercise, variant, useLongNames);
			if (!repetitions) { return exText; }
			string umText = (unit != null) ? MeasureHelper.FormatUnit(unit.Value) : String.Empty;
			// Unlike FormatEvent, the weight keeps all its stored decimals via ToString in the
			// current culture, so 62.5 stays "62.5". The long pattern is used even when
			// useLongNames is false.
			return exText + ((weight == null) ? "" : ((weight < minPct) ? " s " : " se ") + weight.ToString() + ((isPercent) ? ("% " + Messages.BWDotted) : umText)) + " na opakování";
		}
		#endregion

		#region Formátování funkcí a rolí

		/// <summary>
		/// Sport-specific labels are checked first. Anything not caught there comes from the
		/// resource "Function" plus the enum name, for example "FunctionReferee".
		/// </summary>
		public static string FormatFunction(PersonFunction fce, CompetitionType type, int? number = null)
		{
			if (type == CompetitionType.PoleDance)
			{
				if (fce == PersonFunction.CenterReferee) { return Messages.FunctionMainReferee; }
				// In pole dance, referee 1 is the main referee and referee n becomes the referee
				// label with n − 1. For example, 3 gives the label followed by " 2". Without a
				// number, the generic lookup below is used.
				if (fce == PersonFunction.Referee && number != null)
				{
					if (number.Value == 1) { return Messages.FunctionMainReferee; }
					return Messages.FunctionReferee + " " + (number.Value - 1);
				}
			}
			else if (type == CompetitionType.Powerlifting)
			{
				if (fce == PersonFunction.CenterReferee) { return Messages.FunctionMainReferee; }
			}
			else if (type == CompetitionType.Weightlifting)
			{
				if (fce == PersonFunction.Delegate) { return Messages.FunctionChiefReferee; }
				if (fce == PersonFunction.TechnicalControl) { return Messages.FunctionTechnicalReferee; }
			}
			string resName = "Function" + fce.ToString();
			try
			{
				// ResourceManager.GetString returns null for an absent key, so "??" covers that
				// case. The catches cover a resource that is not a string and a resource set that
				// cannot be found, and all three fall back to the enum name.
				return Messages.ResourceManager.GetString(resName) ?? fce.ToString();
			}
			catch (InvalidOperationException)  // Nenalezeno.
			{
				return fce.ToString();
			}
			catch (MissingManifestResourceException)  // Resource "Messages" nenalezen.
			{
				return fce.ToString();
			}
		}

		public static string FormatFunctions(PersonFunction[] fceList, CompetitionType type)
		{
			if (fceList == null || fceList.Length == 0) { return String.Empty; }
			// Because no number is passed, pole dance referees in a list are never numbered. Order
			// and duplicates are kept as given.
			if (fceList.Length == 1) { return FormatFunction(fceList[0], type); }
			StringBuilder text = new StringBuilder();
			foreach (PersonFunction fce in fceList)
			{
				if (text.Length > 0) { text.Append(", "); }
				text.Append(FormatFunction(fce, type));
			}
			return text.ToString();
		}

		public static string FormatSessionType(SessionType type)
		{
			// Uses the same lookup-with-fallback pattern as FormatFunction, with the "Session"
			// prefix.
			string resName = "Session" + type.ToString();
			try
			{
				return Messages.ResourceManager.GetString(resName) ?? type.ToString();
			}
			catch (InvalidOperationException)  // Nenalezeno.
			{
				return type.ToString();
			}
			catch (MissingManifestResourceException)  // Resource "Messages" nenalezen.
			{
				return type.ToString();
			}
		}
		#endregion

		#region Ostatní funkce
		/// <summary>
		/// Zformátuje typ subjektu.
		/// </summary>
		/// <param name="type">Typ subjektu (nebo 'null').</param>
		/// <returns>Zformátovaný řetězec.</returns>
		public static string FormatSubjectType(int? type)
		{
			if (type == null) { return null; }
			// Codes 1 to 5 have fixed Czech labels that are not taken from resources. Any other
			// code is shown as its number, so 7 gives "7".
			switch (type)
			{
				case 1: return "Mezinárodní federace";
				case 2: return "Kontinentální federace";
				case 3: return "Regionální federace";
				case 4: return "Národní federace";
				case 5: return "Oddíl, klub";
			}
			return type.ToString();
		}
		#endregion
	}
}
