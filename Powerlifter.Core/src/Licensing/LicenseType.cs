/*
 * License kinds, with Limited as the zero default, and combinable agreement flags.
 */
using System;

namespace Powerlifter.Licensing
{
	public enum LicenseType : int
	{
		Limited = 0,
		Free = 1,
		Trial = 2,
		Paid = 3,
		Special = 4
	}

	[Flags]
	public enum LicenseFlags : int
	{
		None = 0,
		UsageAgreement = 1,
		NewsAgreement = 2
	}
}
