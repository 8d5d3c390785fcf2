namespace Powerlifter
{
	public enum Sex : int
	{
		Male = 1,
		Female
	}
}
