/*
 * The low four bits, BaseMask, hold one base formula as a plain number rather than flags, such as
 * 5 for Glossbrenner and 14 for IPF, while higher bits are independent age adjustments and
 * Bonification that combine with one base.
 */
using System;

namespace Powerlifter.Formulas
{
	[Flags, Serializable]
	public enum FormulaType : int
	{
		Ratio = 1 << 3 | 1,
		Allometry = 1 << 3 | 3,
		NASA = 1 << 3 | 4,
		Siff = 1 << 3 | 5,

		Relative = 1 << 3,
		RELA = 1 << 3,

		Sinclair = (1 << 3) - 1,
		AH = (1 << 3) - 2,

		Glossbrenner = 1 << 2 | 1,

		Difference = 1 << 2,

		SchwartzMalone = 1 << 1 | 1,
		Reshel = 1 << 1,

		Wilks = 1,

		Peidi = 1 << 3 | 2,
		IPF = 1 << 3 | 6,
		Foster = 1 << 4,

		McCullochOriginal = 1 << 5,
		McCullochRevised = 1 << 6,

		SchwartzMasters = 1 << 7,
		MaloneMeltzer = 1 << 8,

		Bonification = 1 << 9,

		MeltzerFaber = 1 << 10,

		None = 0,

		BaseMask = 15,
		AgeMask = 0xFFFFF0,
		AgeMaskNoBonification = AgeMask - Bonification,
		MastersMask = AgeMaskNoBonification - Foster,
		FullMask = BaseMask | AgeMask,
		NoBonificationMask = FullMask - Bonification
	}
}
