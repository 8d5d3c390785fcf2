/*
 * Integer constants for subject kinds, from international federation down to club.
 */
namespace Powerlifter
{
	public static class SubjectType
	{
		public const int InternationalFederation = 1;		
		public const int ContinentalFederation = 2;
		public const int RegionalFederation = 3;
		public const int NationalFederation = 4;
		public const int Club = 5;
	}
}
