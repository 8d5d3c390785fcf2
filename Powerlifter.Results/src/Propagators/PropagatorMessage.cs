using System;
using System.Runtime.Serialization;

namespace Powerlifter.Results.Propagators
{
    [Serializable()]
    public class PropagatorMessage
    {
        private PropagatorTarget? m_Target;
        private PropagatorMessageType m_Type;
        private object m_Data;

        public PropagatorTarget? Target
        {
            get { return m_Target; }
            internal set { m_Target = value; }
        }

        public PropagatorMessageType Type { get { return m_Type; } }

        public object Data { get { return m_Data; } }

        public PropagatorMessage(PropagatorTarget? target, PropagatorMessageType type, object data)
        {
            m_Target = target;
            m_Type = type;
            m_Data = data;
        }

        public PropagatorMessage(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
