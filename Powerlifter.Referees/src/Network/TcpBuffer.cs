/*
 * A lock-guarded byte queue. Received data is appended at the end, while reads and ReadLine take
 * bytes from the front and then shift the rest down, so the stream always starts at the oldest
 * unread byte. ReadLine extracts one CRLF-terminated UTF-8 line, growing its scratch array in
 * 1024-byte steps up to a 1 MiB cap. It discards everything when more than that is buffered with
 * no terminator found.
 */
using System;
using System.IO;
using System.Text;

namespace Powerlifter.Referees.Network
{
	public class TcpBuffer : IDisposable
	{
		private object m_Lock = new object();
		private MemoryStream m_Buffer;
		/// <summary>
		/// Longest line, 1 MiB, that ReadLine will scan for.
		/// </summary>
		private int m_MaxCommandSize = 1024 * 1024;

		public TcpBuffer()
		{
			m_Buffer = new MemoryStream(65535);
		}

		public long Length
		{
			get { lock (m_Lock) return m_Buffer.Length; }
		}

		public void Remove(int count)
		{
			if (count <= 0)
				return;

			lock (m_Lock)
			{
				if (m_Buffer.Length <= count)
				{
					m_Buffer.SetLength(0);
					m_Buffer.Seek(0, SeekOrigin.Begin);
				}
				else
				{
					// Copies the tail down to the front: with length 10 and count 4, the 6 bytes
					// formerly at positions 4 to 9 become 0 to 5.
					byte[] buf = new byte[m_Buffer.Length - count];
					m_Buffer.Seek(count, SeekOrigin.Begin);
					m_Buffer.Read(buf, 0, buf.Length);
					m_Buffer.SetLength(0);
					m_Buffer.Seek(0, SeekOrigin.Begin);
					m_Buffer.Write(buf, 0, buf.Length);
				}
			}
		}

		public void Write(byte[] data)
		{
			if (data == null || data.Length == 0)
				return;

			Write(data, 0, data.Length);
		}

		public void Write(byte[] data, int offset, int count)
		{
			lock (m_Lock)
			{
				m_Buffer.Seek(0, SeekOrigin.End);
				m_Buffer.Write(data, offset, count);
			}
		}

		public int Read(byte[] data)
		{
			return Read(data, 0, data.Length, true);
		}

		public int Read(byte[] data, bool allowRemove)
		{
			return Read(data, 0, data.Length, allowRemove);
		}

		public int Read(byte[] data, int offset, int count)
		{
			return Read(data, offset, count, true);
		}

		public int Read(byte[] data, int offset, int count, bool allowRemove)
		{
			if (data == null)
				throw new ArgumentNullException("data");

			lock (m_Lock)
			{
				m_Buffer.Seek(0, SeekOrigin.Begin);
				int result = m_Buffer.Read(data, offset, count);
				// Remove takes m_Lock again; Monitor locks are reentrant for the holding thread,
				// so this does not deadlock.
				if (allowRemove)
					Remove(result);

				return result;
			}
		}

		public void Clear()
		{
			lock (m_Lock)
			{
				m_Buffer.SetLength(0);
				m_Buffer.Seek(0, SeekOrigin.Begin);
			}
		}

		public string ReadLine()
		{
			lock (m_Lock)
			{
				// A line needs at least the two CRLF bytes.
				if (m_Buffer.Length < 2)
					return null;

				m_Buffer.Seek(0, SeekOrigin.Begin);
				byte[] data = new byte[1024];
				int readAmount = 0;
				while (data.Length <= m_MaxCommandSize && readAmount < data.Length)
				{
					// Reads one byte at a time so the terminator is seen as soon as it is reached;
					// running out of bytes leaves the partial line buffered.
					int delta = m_Buffer.Read(data, readAmount, 1);
					if (delta <= 0)
						return null;

					readAmount += delta;

					if (readAmount >= 2 && data[readAmount - 2] == '\r' && data[readAmount - 1] == '\n')
					{
						// Found command.
						Remove(readAmount);
						// The bytes "OK\r\n" remove 4 bytes and return "OK".
						return Encoding.UTF8.GetString(data, 0, readAmount - 2);
					}

					if (readAmount == data.Length && data.Length < m_MaxCommandSize)
					{
						// Grows 1024, 2048, and so on, but never past the cap.
						int rem = Math.Min(data.Length + 1024, m_MaxCommandSize);
						Array.Resize(ref data, rem);
					}
				}

				if (m_Buffer.Length > m_MaxCommandSize)
				{
					// Invalid Command.
					m_Buffer.SetLength(0);
				}

				return null;
			}
		}

		#region IDisposable Implementation

		public void Dispose()
		{
			lock (m_Lock) m_Buffer.Dispose();
		}

		#endregion
	}
}
