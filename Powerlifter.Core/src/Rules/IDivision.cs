/*
 * Classifies a performance from division, body weight, sex, optional exercise, lifted weight,
 * points and competition flags, with an overload adding an optional date, and names each class;
 * Unit may be null.
 */
using System;

namespace Powerlifter.Rules
{
	public interface IPerformanceTables
	{
		System.Nullable<MeasureUnit> Unit { get; }

		System.Nullable<PerformanceClass> GetPerformanceClass(Types.Division division,
															  decimal bodyWeight, Sex sex, Exercise? exercise,
															  decimal liftedWeight, decimal liftedPoints,
															  CompetitionFlags? flags);
		System.Nullable<PerformanceClass> GetPerformanceClass(Types.Division division,
															  decimal bodyWeight, Sex sex, Exercise? exercise,
															  decimal liftedWeight, decimal liftedPoints,
															  CompetitionFlags? flags,
															  System.DateTime? today);

		String GetPerformanceClassName(PerformanceClass pc);
	}
}
