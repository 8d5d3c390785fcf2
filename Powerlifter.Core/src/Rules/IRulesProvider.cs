/*
 * Exposes the latest rules definition and one looked up by an optional date.
 */
using System;

namespace Powerlifter.Rules
{
	public interface IRules
	{
		IRulesDefinition Latest { get; }
		IRulesDefinition GetDefinition(DateTime? today);
	}
}
