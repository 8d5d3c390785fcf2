using System;

namespace Powerlifter.Results.Propagators
{
    [Serializable()]
    public class InitData
    {
        private byte[] m_Internal;
        private byte[] m_Results;
        private TimerData m_Timer;
        private byte[] m_Licenses;

        public byte[] Internal
        {
            get { return m_Internal; }
            set { m_Internal = value; }
        }

        public byte[] Results
        {
            get { return m_Results; }
            set { m_Results = value; }
        }

        public TimerData Timer
        {
            get { return m_Timer; }
            set { m_Timer = value; }
        }

        public byte[] Licenses
        {
            get { return m_Licenses; }
            set { m_Licenses = value; }
        }
    }
}
