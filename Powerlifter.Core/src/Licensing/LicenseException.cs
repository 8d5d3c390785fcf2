/*
 * Exception carrying a numeric license status. The status constructor puts the status into the
 * message, and the message-only constructor fixes the status at 400.
 */
using System;

namespace Powerlifter.Licensing
{
	public class LicenseException : Exception
	{
		private int m_Status;

		public int Status
		{
			get { return m_Status; }
		}

		public LicenseException(int status, Exception innerException)
			: base("License error: " + status.ToString(), innerException)
		{
			m_Status = status;
		}

		public LicenseException(string message)
			: base(message)
		{
			m_Status = 400;
		}
	}
}
