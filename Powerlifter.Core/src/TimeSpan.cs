/*
 * Time units from hour to millisecond, numbered from one.
 */
namespace Powerlifter
{
	public enum TimePart : int
	{
		Hour = 1,
		Minute,
		Second,
		Millisecond
	}
}
