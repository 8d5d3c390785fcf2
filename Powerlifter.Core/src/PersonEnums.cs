/*
 * Sex categories with Undefined as zero, also covering sub-junior and child groups.
 */
namespace Powerlifter
{
	public enum Sex : int
	{
		Undefined = 0,
		Male = 1,
		Female,
		SubJuniors,
		Children
	}
}
