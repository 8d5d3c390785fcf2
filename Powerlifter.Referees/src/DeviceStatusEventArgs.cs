/*
 * Carries an optional battery level and lock flag, and renders them as the comma-separated
 * argument that TcpReferee appends to its PING line.
 */
using System;
using System.Globalization;

namespace Powerlifter.Referees
{
	public class DeviceStatusEventArgs : EventArgs
	{
		public float? BatteryLevel { get; set; }
		public bool? IsLocked { get; set; }

		private static readonly NumberFormatInfo m_Float = new NumberFormatInfo();

		static DeviceStatusEventArgs()
		{
			m_Float.NumberDecimalSeparator = ".";
			m_Float.NumberGroupSeparator = string.Empty;
		}

		public DeviceStatusEventArgs()
		{
		}

		internal string FormatAsArgument()
		{
			if (!BatteryLevel.HasValue && !IsLocked.HasValue)
				return null;

			// For example, 0.5 and true give "0.50,1", and only IsLocked false gives ",0".
			return (BatteryLevel.HasValue ? BatteryLevel.GetValueOrDefault().ToString("N2", m_Float) : null)
				+ "," + (IsLocked.HasValue ? (IsLocked.Value ? "1" : "0") : "");
		}
	}
}
