using System;
using System.IO;
using System.Text;

namespace Powerlifter.Results.Propagators
{
    /// <summary>
    /// Buffer for framed TCP message data.
    /// </summary>
    public class TcpBuffer : IDisposable
    {
        private object m_Lock = new object();
        private MemoryStream m_Buffer;
        private int m_MaxMessageSize = 50 * 1024 * 1024;

        public long Length
        {
            get { lock (m_Lock) { return m_Buffer.Length; }}
        }

        /// <summary>
        /// Main constructor
        /// </summary>
        public TcpBuffer()
        {
            m_Buffer = new MemoryStream(65535);
        }

        public void Remove(int count)
        {
            if (count <= 0)
            {
                return;
            }
            lock (m_Lock)
            {
                if (m_Buffer.Length <= count)
                {
                    m_Buffer.SetLength(0);
                    m_Buffer.Seek(0, SeekOrigin.Begin);
                    return;
                }
                byte[] tmpBuffer = new byte[m_Buffer.Length - count];
                m_Buffer.Seek(count, SeekOrigin.Begin);
                m_Buffer.Read(tmpBuffer, 0, tmpBuffer.Length);
                m_Buffer.SetLength(0);
                m_Buffer.Seek(0, SeekOrigin.Begin);
                m_Buffer.Write(tmpBuffer, 0, tmpBuffer.Length);
            }
        }

        /// <summary>
        /// Add raw data to stream buffer.
        /// </summary>
        /// <param name="data">Data array of bytes</param>
        public void Write(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }
            Write(data, 0, data.Length);
        }
        /// <summary>
        /// Add raw data to stream buffer from specific index
        /// </summary>
        /// <param name="data">Data array of bytes</param>
        /// <param name="offset">index in data array</param>
        /// <param name="count">byte count to add to buffer</param>
        public void Write(byte[] data, int offset, int count)
        {
            lock (m_Lock)
            {
                m_Buffer.Seek(0, SeekOrigin.End);
                m_Buffer.Write(data, offset, count);
            }
        }

        /// <summary>
        /// Get bytes array from buffer and remove it from buffer.
        /// If resulting array length is less than provided one, then array is resized appropriately.
        /// </summary>
        /// <param name="data">Destination buffer to fill</param>
        /// <returns>Count of bytes read</returns>
        public int Read(byte[] data)
        {
            return Read(data, 0, data.Length, true);
        }
        /// <summary>
        /// Get bytes array from buffer and remove it from buffer based on allowRemove parameter value.
        /// If resulting array length is less than provided one, then array is resized appropriately.
        /// </summary>
        /// <param name="data">Destination buffer to fill</param>
        /// <param name="allowRemove">Define either to remove or not all the requested data from the buffer.</param>
        /// <returns>Count of bytes read</returns>
        public int Read(byte[] data, bool allowRemove)
        {
            return Read(data, 0, data.Length, allowRemove);
        }
        /// <summary>
        /// Try to get bytes from buffer and remove it from buffer.
        /// </summary>
        /// <param name="data">Destination buffer to fill</param>
        /// <param name="offset">Offset in data</param>
        /// <param name="count">Count of bytes to read</param>
        /// <returns>Count of bytes read</returns>
        public int Read(byte[] data, int offset, int count)
        {
            return Read(data, offset, count, true);
        }
        /// <summary>
        /// Try to get bytes from buffer and remove it from buffer based on allowRemove parameter value.
        /// </summary>
        /// <param name="data">Destination buffer to fill</param>
        /// <param name="offset">Offset in data</param>
        /// <param name="count">Count of bytes to read</param>
        /// <param name="allowRemove">Define either to remove or not all the requested data from the buffer.</param>
        /// <returns>Count of bytes read</returns>
        public int Read(byte[] data, int offset, int count, bool allowRemove)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            lock (m_Lock)
            {
                m_Buffer.Seek(0, SeekOrigin.Begin);
                int processed = m_Buffer.Read(data, offset, count);
                if (allowRemove)
                {
                    Remove(processed);
                }
                return processed;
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

        public byte[] GetMessageData()
        {
            int headerLength = 3 + sizeof(int);
            lock (m_Lock)
            {
                if (m_Buffer.Length < headerLength)
                {
                    return null;
                }
                m_Buffer.Seek(0, SeekOrigin.Begin);
                byte[] headerData = new byte[headerLength];
                if (m_Buffer.Read(headerData, 0, headerLength) < headerLength)
                {
                    return null;
                }
                var mstr = Encoding.ASCII.GetString(headerData, 0, 3);
                if (mstr != "MSG")
                {
                    m_Buffer.SetLength(0);
                    return null;
                }
                int messageSize = BitConverter.ToInt32(headerData, 3);
                if (messageSize == 0)
                {
                    this.Remove(headerLength);
                    return null;
                }
                if (messageSize > m_MaxMessageSize)
                {
                    m_Buffer.SetLength(0);
                    return null;
                }
                if (m_Buffer.Length < (headerLength + messageSize))
                {
                    return null;
                }
                var msgData = new byte[messageSize];
                if (m_Buffer.Read(msgData, 0, messageSize) < messageSize)
                {
                    return null;
                }
                this.Remove(messageSize + headerLength);
                return msgData;
            }
        }

        public static byte[] WrapMessageData(byte[] msgData)
        {
            int headerLength = 3 + sizeof(int);
            byte[] MSTR = Encoding.ASCII.GetBytes("MSG");
            byte[] MSLG = BitConverter.GetBytes(msgData.Length);
            byte[] tmpData = new byte[msgData.Length + headerLength];
            Array.Copy(MSTR, 0, tmpData, 0, MSTR.Length);
            Array.Copy(MSLG, 0, tmpData, MSTR.Length, MSLG.Length);
            Array.Copy(msgData, 0, tmpData, headerLength, msgData.Length);
            return tmpData;
        }

        public void Dispose()
        {
            lock (m_Lock)
            { 
                m_Buffer.Dispose(); 
            }
        }
    }
}
