/*
 * Parts of the day, numbered one to six from morning to night.
 */
namespace Powerlifter
{
	public enum DayPart : int
	{
		Morning = 1,
		Forenoon = 2,
		Noon = 3,
		Afternoon = 4,
		Evening = 5,
		Night = 6
	}
}
