using System;

namespace Powerlifter
{
	/// <summary>
	/// Уровень соревнований.
	/// </summary>
	[Serializable]
	public enum CompetitionLevel : int
	{
		/// <summary>
		/// На уровне компетенции.
		/// </summary>
		Propagation = 1,
		/// <summary>
		/// Кубок.
		/// </summary>
		Cup = 2,
		/// <summary>
		/// Отборочные.
		/// </summary>
		SmallArea = 3,
		/// <summary>
		/// Финал.
		/// </summary>
		LargeArea = 4,
		/// <summary>
		/// Чемпионат страны.
		/// </summary>
		Country = 5,
		/// <summary>
		/// Европейский кубок.
		/// </summary>
		Europe = 6,
		/// <summary>
		/// Чемпионат мира.
		/// </summary>
		World = 7,
		/// <summary>
		/// Игры СНГ и т.д.
		/// </summary>
		WorldGames = 8,
		/// <summary>
		/// Олимпиада.
		/// </summary>
		OlympicGames = 9,
		/// <summary>
		/// Суперлига.
		/// </summary>
		NationalLeague = 10,
		/// <summary>
		/// Премьер-лига.
		/// </summary>
		ExtraLeague = 11
	}

	/// <summary>
	/// Тип соревнований.
	/// </summary>
	[Serializable]
	public enum CompetitionType : int
	{
		/// <summary>
		/// Пауэрлифтинг.
		/// </summary>
		Powerlifting = 1,
		/// <summary>
		/// Тяжелая атлетика.
		/// </summary>
		Weightlifting,
		/// <summary>
		/// Одно- и многоборье силачей.
		/// </summary>
		Strongman,
		/// <summary>
		/// Легкая атлетика.
		/// </summary>
		Athletics,
		/// <summary>
		/// Шестовой танец.
		/// </summary>
		PoleDance
	}

	/// <summary>
	/// Статус соревнований.
	/// </summary>
	[Serializable]
	public enum CompetitionStatus : int
	{
		/// <summary>
		/// Планируется.
		/// </summary>
		Planned = 1,
		/// <summary>
		/// Проводится.
		/// </summary>
		InProgress,
		/// <summary>
		/// Перерыв.
		/// </summary>
		Break,
		/// <summary>
		/// Награждение.
		/// </summary>
		Ceremony,
		/// <summary>
		/// Завершено.
		/// </summary>
		Completed,
		/// <summary>
		/// Отменено.
		/// </summary>
		Canceled,
		/// <summary>
		/// Срывы.
		/// </summary>
		Offline
	}

	/// <summary>
	/// Система розыгрыша веса на помост.
	/// </summary>
	[Serializable]
	public enum CompetitionSystem : int
	{
		/// <summary>
		/// Круговая.
		/// </summary>
		Round = 1,
		/// <summary>
		/// Бегунковая.
		/// </summary>
		Progressive
	}

	/// <summary>
	/// Считать возраст спортсмена в день соревнований или 31.12 текущего года.
	/// </summary>
	[Serializable]
	public enum CompetitorAge : int
	{
		/// <summary>
		/// Календарный год.
		/// </summary>
		CalendarYear = 1,
		/// <summary>
		/// Дата соревнований.
		/// </summary>
		CompetitionDate,
		/// <summary>
		/// Дата взвешивания на помосте.
		/// </summary>
		ToPlatformDate
	}

	/// <summary>
	/// Not marked Flags, yet the referee values combine bits. Referee is 4, SideReferee 12 = 4 + 8,
	/// LeftReferee 28 = 12 + 16, RightReferee 76 = 12 + 64 and CenterReferee 36 = 4 + 32, so
	/// masking with 4 matches every referee position.
	/// </summary>
	[Serializable]
	public enum PersonFunction : int
	{
		Director = 1,
		Secretary = 2,
		Referee = 4,
		SideReferee = 12,
		LeftReferee = 28,
		CenterReferee = 36,
		/// <summary>
		/// Alias with the same value 36, so ToString may return either name.
		/// </summary>
		MainReferee = CenterReferee,
		RightReferee = 76,
		TechnicalControl = 128,
		Delegate = 256,
		Jury = 512,
		Evidence = 1024,
		Timekeeper = 2048,
		Loader = 4096,
		Weighing = 8192,
		Medic = 16384,
		Speaker = 32768,
		Helper = 65536,
		IT = 131072
	}

	/// <summary>
	/// Numbered from 1 in declaration order, so inserting a member shifts every later value.
	/// </summary>
	[Serializable]
	public enum CompetitorStatus : int
	{
		Nominated = 1,
		Registered,
		Excused,
		Success,
		Out,
		Disqualified,
		Doping,
	}

	/// <summary>
	/// Each alias takes the value of the name before it: BestResult is 1, BetsLift 4 and LowestLift
	/// 5. Counting then continues, so Referee6 is 16.
	/// </summary>
	[Serializable]
	public enum CategoryClassificationValue : int
	{
		Lifted = 1,
		BestResult = Lifted,
		BodyWeight,
		BodyWeight2,
		BestLiftHigher,
		BetsLift = BestLiftHigher,
		BestLiftLower,
		LowestLift = BestLiftLower,
		BestLiftNumber,
		PreviousAttempts,
		WhoFirst,
		GroupsOrder,
		Number,
		Referee1,
		Referee2,
		Referee3,
		Referee4,
		Referee5,
		Referee6
	}

	[Serializable]
	public enum RecordEvidenceStatus : int
	{
		Current = 1,
		Past,
		Doping,
		Disqualification,
		Rules
	}

	[Serializable]
	public enum RecordLevel : int
	{
		Personal = 1,
		Club,
		Meeting,
		National,
		Regional,
		Continental,
		World,
		Olympic,
		Season
	}

	/// <summary>
	/// GoodLift is 2 here but 3 in AttemptStatus, so values cannot be cast between the two enums.
	/// </summary>
	[Serializable]
	public enum RecordStatus : int
	{
		Declared = 1,
		Announced = Declared,
		GoodLift,
		NoLift,
		Disqualified,
		Doping
	}

	/// <summary>
	/// Explicit values keep Declared at 2 and GoodLift at 3 despite the aliases.
	/// </summary>
	[Serializable]
	public enum AttemptStatus : int
	{
		ToDeclare = 1,
		ToAnnounce = ToDeclare,
		Declared = 2,
		Announced = Declared,
		GoodLift = 3,
		NoLift = 4,
		Refused = 5
	}

	[Serializable]
	public enum DeclareTimeoutAction : int
	{
		WeightByPrevious = 1,
		Refused
	}

	/// <summary>
	/// Shares names with CompetitorStatus but not values: Success is 1 here and 4 there, and
	/// Disqualified is 3 here and 6 there.
	/// </summary>
	[Serializable]
	public enum EventStatus : int
	{
		Success = 1,
		Out,
		Disqualified,
		Refused,
		DoNotStart,
		DoNotFinish
	}

	/// <summary>
	/// Starts at None = 0, so an unset value reads as None.
	/// </summary>
	[Serializable]
	public enum ContingentsPointsMode : int
	{
		None = 0,
		LastToFirst,
		FirstToLast
	}

	[Serializable]
	public enum TeamClassificationValue : int
	{
		PlacesPoints = 1,
		TotalPoints,
		Medals,
		FirstPlaces
	}

	[Serializable]
	public enum CategoryOrderBy : int
	{
		Weight = 1,
		Points,
		Repetitions
	}

	[Serializable]
	public enum CeremonyMode : int
	{
		Categories = 1,
		Contingents,
		Classification,
		TeamsPoints
	}

	/// <summary>
	/// Profi is an alias of Elite at 6, and Limit1 through Limit9 take 7 to 15.
	/// </summary>
	[Serializable]
	public enum PerformanceClass : int
	{
		VT4 = 1,
		VT3,
		VT2,
		VT1,
		MVT,

		Elite,
		Profi = Elite,

		Limit1,
		Limit2,
		Limit3,
		Limit4,
		Limit5,
		Limit6,
		Limit7,
		Limit8,
		Limit9
	}

	/// <summary>
	/// Дополнительные услуги на соревнованиях.
	/// </summary>
	[Serializable, Flags]
	public enum CompetitionProvided : int
	{
		None = 0,
		/// <summary>
		/// Стартовые листы.
		/// </summary>
		StartList = 1,
		/// <summary>
		/// Доказательства.
		/// </summary>
		Evidence = 2,
		/// <summary>
		/// PowerLIVE shares bit 2 with Evidence, so the two cannot be told apart.
		/// </summary>
		PowerLIVE = 2,
		/// <summary>
		/// Трансляция результатов.
		/// </summary>
		LiveResults = 4,
		/// <summary>
		/// ContinuosResults shares bit 4 with LiveResults.
		/// </summary>
		ContinuosResults = 4,
		/// <summary>
		/// Видеозапись выступлений.
		/// </summary>
		VideoRecording = 8,
		/// <summary>
		/// Видеотрансляция.
		/// </summary>
		LiveStream = 16,
		/// <summary>
		/// LiveFull is 4 | 16 = 20, so HasFlag(LiveFull) is true only when both bits are set.
		/// </summary>
		LiveFull = LiveResults | LiveStream,
		/// <summary>
		/// Сигнализация проходит с аппаратуры.
		/// </summary>
		Hardware = 32,
		/// <summary>
		/// Сигнализация проходит с дополнительного колонки сигнализации.
		/// </summary>
		Signaling = 64
	}

	/// <summary>
	/// Equip and Equipped are aliases of EQ (1), and NotEquipped is an alias of Raw (2). As a Flags
	/// enum, both bits can be held at once.
	/// </summary>
	[Serializable, Flags]
	public enum CompetitionFlags : int
	{
		None = 0,
		EQ = 1,
		Equip = EQ,
		Equipped = EQ,
		Raw = 2,
		NotEquipped = Raw
	}

	/// <summary>
	/// Each member is a distinct power of two, so any combination stays unambiguous.
	/// </summary>
	[Serializable, Flags]
	public enum CompetitionInternals : int
	{
		None = 0,
		ServicesConfirmed = 1,
		ServicesFee = 2,
		NoRecords = 4,
		LiveNoAds = 8,
		ForcePerformanceClasses = 16,
		LiveFromUsage = 32,
		CurrentRecordsOnly = 64,
		StrictToPlatform = 128
	}

	/// <summary>
	/// Not Flags. Values rise with the level, from None 0 to Unlimited 3.
	/// </summary>
	[Serializable]
	public enum PermissionsLevel : int
	{
		None = 0,
		Basic = 1,
		High = 2,
		Unlimited = 3
	}
}
