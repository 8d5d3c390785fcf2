/*
 * Session kinds, from opening ceremony to custom, numbered from one.
 */
namespace Powerlifter
{
	public enum SessionType : int
	{
		OpeningCeremony = 1,
		WeightIn,
		Competition,
		Group,
		VictoryCeremony,
		DayPart,
		Custom
	}
}
