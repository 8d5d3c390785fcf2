/*
 * Supplies CSST's display names for performance classes, returning "EVT" for Elite and the enum
 * name for every other class, and declares four fixed reference dates as static readonly fields.
 */
using System;
using Powerlifter.Types;


namespace Powerlifter.Rules.Performance
{
	public partial class CSST : PerformanceTables
	{
		private static readonly DateTime m_20170101 = new DateTime(2017, 1, 1);
		private static readonly DateTime m_20140101 = new DateTime(2014, 1, 1);
		private static readonly DateTime m_20130101 = new DateTime(2013, 1, 1);
		private static readonly DateTime m_20110101 = new DateTime(2011, 1, 1);

		public override string GetPerformanceClassName(PerformanceClass pc)
		{
			if (pc == PerformanceClass.Elite) return "EVT";
			return pc.ToString();
		}
	}
}
