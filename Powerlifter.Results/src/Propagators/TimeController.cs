using System;
using System.Diagnostics;
using System.Threading;

namespace Powerlifter.Results.Propagators
{
    /// <summary>
    /// Таймер сеанса
    /// </summary>
    public class TimeController : IDisposable
    {
        private IPropagator m_Propagator;
        private Boolean m_NeedSynch;
        private Object m_Lock = new Object();

        private Timer m_TimerSynch;
        private Timer m_TimerTick;
        
        private TimeSynchData m_TimeSynchData;
        private TimerData m_TimerData;
        private long? m_Timestamp;
        private bool m_TimestampFromNetwork;

        private SynchronizationContext m_SynchContext;

        private bool m_InTick;
        private bool m_InSynch;

        /// <summary>
        /// Gets or sets propagator object.
        /// </summary>
        public IPropagator Propagator 
        {
            get { return m_Propagator; }
            set { SetPropagator(value); }
        }
        /// <summary>
        /// Gets time synchronization data
        /// </summary>
        public TimeSynchData SynchData
        {
            get 
            { 
                lock (m_Lock) 
                { 
                    return m_TimeSynchData; 
                }
            }
        }

        /// <summary>
        /// Gets timer data
        /// </summary>
        public TimerData TimerData
        {
            get 
            {
                lock (m_Lock)
                {
                    if (m_TimerData.Status == TimerStatus.Running)
                    {
                        var elapsed = this.GetElapsed();
                        m_TimerData.SetElapsed(elapsed);
                    }
                }
                return m_TimerData;
            }
        }

        /// <summary>
        /// Gets now.
        /// </summary>
        public DateTime Now
        {
            get
            {
                TimeSpan? dif = TimeSpan.Zero;
                var now = DateTime.Now;
                lock (m_Lock)
                {
                    if (!m_NeedSynch || m_TimeSynchData == null)
                    {
                        return now;
                    }
                    dif = m_TimeSynchData.Diff;
                }
                if (dif != null)
                {
                    return now + dif.Value;
                }
                return now;
            }
        }

        /// <summary>
        /// Gets today.
        /// </summary>
        public DateTime Today { get { return this.Now.Date; } }

        /// <summary>
        /// Event raised on timer started.
        /// </summary>
        public event GenericEventHandler<TimerData> TimerStarted;
        /// <summary>
        /// Event raised on timer lap.
        /// </summary>
        public event GenericEventHandler<TimerData> TimerLap;
        /// <summary>
        /// Event raised on every timer event.
        /// </summary>
        public event GenericEventHandler<TimerData> TimerTick;
        /// <summary>
        /// Event raised on timer stopped.
        /// </summary>
        public event GenericEventHandler<TimerData> TimerStopped;
        /// <summary>
        /// Event raised on timer reseted.
        /// </summary>
        public event GenericEventHandler<TimerData> TimerReseted;

        private void OnTimerEvent(GenericEventHandler<TimerData> timerEvent, TimerData td)
        {
            if (timerEvent == null)
            {
                return;
            }
            if (m_SynchContext != null)
            {
                m_SynchContext.Post((state)=>timerEvent((TimerData)state), td);
                return;
            }
            timerEvent(td);
        }

        /// <summary>
        /// Main constructor.
        /// </summary>
        public TimeController()
        {
            m_TimerData = new TimerData();
            m_SynchContext = SynchronizationContext.Current;
            m_TimerTick = new Timer(OnTick, null, Timeout.Infinite, Timeout.Infinite);
            m_TimerSynch = new Timer(OnSynch, null, 0, 60000);
        }

        public void Dispose()
        {
            if (m_TimerTick != null)
            {
                m_TimerTick.Change(Timeout.Infinite, Timeout.Infinite);
            }
            if (m_TimerSynch != null)
            {
                m_TimerSynch.Change(Timeout.Infinite, Timeout.Infinite);
            }
            SetPropagator(null);
            if (m_TimerSynch != null)
            {
                m_TimerSynch.Dispose();
                m_TimerSynch = null;
            }
            if (m_TimerTick != null)
            {
                m_TimerTick.Dispose();
                m_TimerTick = null;
            }
        }

        private TimeSpan GetElapsed()
        {
            if (Stopwatch.IsHighResolution && m_Timestamp.HasValue)
            {
                var timestamp = Stopwatch.GetTimestamp();
                var elapsed = timestamp - m_Timestamp.Value;
                var elapsedTime = (long)(elapsed * (1e7 / Stopwatch.Frequency));
                if (m_TimestampFromNetwork && m_NeedSynch && m_TimeSynchData != null)
                { 
                    var delay = m_TimeSynchData.Delay;
                    if (delay != null)
                    {
                        elapsedTime += delay.Value.Ticks;
                    }
                }
                return TimeSpan.FromTicks(elapsedTime);
            }
            if (m_TimerData.Start == null)
            {
                return TimeSpan.Zero;
            }
            return this.Now - m_TimerData.Start.Value;
        }

        private void ResolveTimestamp(TimeSpan elapsed, Boolean requiresNetworkCorrection = false)
        {
            if (!Stopwatch.IsHighResolution)
            {
                m_Timestamp = null;
                m_TimestampFromNetwork = requiresNetworkCorrection;
                return;
            }
            m_Timestamp = Stopwatch.GetTimestamp();
            if (elapsed != TimeSpan.Zero)
            {
                long et = (long)(elapsed.Ticks / (1e7 / Stopwatch.Frequency));
                m_Timestamp = m_Timestamp - et;
            }
            m_TimestampFromNetwork = requiresNetworkCorrection;
        }

        private void SetupTickTak(TimerData td)
        {
            if (td.Status == TimerStatus.Running)
            {
                m_TimerTick.Change(0, td.Mode == TimerMode.Stopwatch ? 10 : 100);
                return;
            }
            m_TimerTick.Change(Timeout.Infinite, Timeout.Infinite);
        }
        /// <summary>
        /// Start timer with its current period and elapsed time.
        /// </summary>
        public void StartTimer()
        {
            TimerData td;
            lock (m_Lock)
            {
                td = (TimerData)m_TimerData.Clone();
            }
            this.StartTimer(td.Period, td.Elapsed);
        }
        /// <summary>
        /// Start timer in custom mode specifiing initial elapsed time.
        /// </summary>
        /// <param name="period">Time span to be counted.</param>
        /// <param name="elapsed">Time alread elapsed.</param>
        public void StartTimer(TimeSpan? period, TimeSpan elapsed)
        {
            TimerData td;
            IPropagator p;
            lock (m_Lock)
            {
                m_SynchContext = SynchronizationContext.Current;
                ResolveTimestamp(elapsed);
                var start = this.Now - elapsed;
                var isTimeout = period != null && elapsed > period.Value;
                m_TimerData.SetValues(
                    start,
                    period,
                    elapsed,
                    period != null ? (TimeSpan?)(elapsed >= period.Value ? TimeSpan.Zero : period.Value - elapsed) : null,
                    period != null ? TimerMode.Countdown : TimerMode.Stopwatch,
                    isTimeout ? TimerStatus.Timeout : TimerStatus.Running);
                td = (TimerData)m_TimerData.Clone();
                p = m_Propagator;
            }
            SetupTickTak(td);

            this.OnTimerEvent(TimerStarted, td);

            if (p != null)
            {
                PropagatorMessage message = new PropagatorMessage(PropagatorTarget.Timer, PropagatorMessageType.TimerStarted, td);
                p.SendMessage(message);
            }
        }

        public TimerData Lap()
        {
            TimerData td;
            IPropagator p;
            lock (m_Lock)
            {
                if (m_TimerData.Start == null || m_TimerData.Status != TimerStatus.Running)
                {
                    return null;
                }
                var elapsed = this.GetElapsed();
                m_TimerData.SetElapsed(elapsed);
                td = (TimerData)m_TimerData.Clone();
                p = m_Propagator;
            }
            this.OnTimerEvent(TimerLap, td);

            if (p != null)
            {
                PropagatorMessage message = new PropagatorMessage(PropagatorTarget.Timer, PropagatorMessageType.TimerLap, td);
                p.SendMessage(message);
            }

            return td;
        }
        /// <summary>
        /// Stop timer
        /// </summary>
        public void StopTimer()
        {
            TimerData td;
            IPropagator p;
            lock (m_Lock)
            {
                if (m_TimerData.Start == null || m_TimerData.Status != TimerStatus.Running)
                {
                    return;
                }
                var mode = m_TimerData.Mode;
                var elapsed = GetElapsed();
                // synch timestamps
                m_Timestamp = null;
                m_TimestampFromNetwork = false;
                m_TimerData.SetValues(
                    m_TimerData.Start.Value,
                    m_TimerData.Period,
                    elapsed,
                    (mode == TimerMode.Countdown) ? (TimeSpan?)(elapsed >= m_TimerData.Period ? TimeSpan.Zero : m_TimerData.Period - elapsed) : null,
                    mode,
                    mode == TimerMode.Countdown && elapsed > m_TimerData.Period ? TimerStatus.Timeout : TimerStatus.Stopped);
                td = (TimerData)m_TimerData.Clone();
                p = m_Propagator;
            }
            SetupTickTak(td);
            this.OnTimerEvent(TimerStopped, td);

            if (p != null)
            {
                PropagatorMessage message = new PropagatorMessage(PropagatorTarget.Timer, PropagatorMessageType.TimerStopped, td);
                p.SendMessage(message);
            }
        }
        /// <summary>
        /// Reset timer.
        /// If timer is running the it is restarted, otherwise it status is set to stopped and it is reseted.
        /// </summary>
        public void ResetTimer()
        {
            ResetTimer(m_TimerData.Period, TimeSpan.Zero);
        }
        /// <summary>
        /// Reset timer to initial state with a new period.
        /// </summary>
        /// <param name="period">New period to initialize timer.</param>
        public void ResetTimer(TimeSpan? period)
        {
            ResetTimer(period, TimeSpan.Zero);
        }
        /// <summary>
        /// Reset timer to initial state with a new period specifiing initial elapsed time.
        /// </summary>
        /// <param name="period">Time span to be counted.</param>
        /// <param name="elapsed">Time alread elapsed.</param>
        public void ResetTimer(TimeSpan? period, TimeSpan elapsed)
        {
            TimerData td;
            IPropagator p;
            lock (m_Lock)
            {
                m_SynchContext = SynchronizationContext.Current;
                ResolveTimestamp(elapsed);
                var start = this.Now - elapsed;
                var isTimeout = period != null && elapsed > period.Value;
                m_TimerData.SetValues(
                    start,
                    period,
                    elapsed,
                    period != null ? (TimeSpan?)(elapsed >= period.Value ? TimeSpan.Zero : period.Value - elapsed) : null,
                    period != null ? TimerMode.Countdown : TimerMode.Stopwatch,
                    isTimeout ? TimerStatus.Timeout : m_TimerData.Status == TimerStatus.Running ? TimerStatus.Running : TimerStatus.Stopped);
                td = (TimerData)m_TimerData.Clone();
                p = m_Propagator;
            }
            SetupTickTak(td);

            this.OnTimerEvent(TimerReseted, td);

            if (p != null)
            {
                PropagatorMessage message = new PropagatorMessage(PropagatorTarget.Timer, PropagatorMessageType.TimerReseted, td);
                p.SendMessage(message);
            }
        }


        private void SetPropagator(IPropagator propagator)
        {
            if (m_Propagator == propagator)
            {
                return;
            }
            lock (m_Lock)
            {
                m_NeedSynch = false;
                m_TimeSynchData = null;
            }
            lock (m_Lock)
            {
                if (m_Propagator != null)
                {
                    ITcpClientPropagator client = m_Propagator as ITcpClientPropagator;
                    if (client != null)
                    {
                        client.Connected -= OnPropagatorStateChanged;
                    }
                    m_Propagator.NewMessage -= OnNewMessage;
                    m_Propagator.DataNeeed -= OnDataNeeded;
                }
                m_Propagator = propagator;
                if (m_Propagator != null)
                {
                    ResolveNeedSynch();
                    m_Propagator.DataNeeed += OnDataNeeded;
                    m_Propagator.NewMessage += OnNewMessage;
                    ITcpClientPropagator clientPropagator = m_Propagator as ITcpClientPropagator;
                    if (clientPropagator != null)
                    {
                        clientPropagator.Connected += OnPropagatorStateChanged;
                    }
                    if (m_NeedSynch && m_TimerSynch != null)
                    { 
                        m_TimerSynch.Change(0, 60000);
                    }
                }
            }
        }

        private void ResolveNeedSynch()
        {
            var p = m_Propagator as ITcpClientPropagator;
            if (p != null && !Strings.IsEmpty(p.HostOrIP))
            {
                System.Net.IPAddress hostIp = null;
                if (System.Net.IPAddress.TryParse(p.HostOrIP, out hostIp))
                {
                    m_NeedSynch = !NetUtils.IsMachineIP(hostIp);
                }
                else
                {
                    m_NeedSynch = !NetUtils.IsMachineName(p.HostOrIP);
                }
            }
        }

        private void OnPropagatorRegistered(IPropagator p)
        {
            var client = p as ITcpClientPropagator;
            if (client != null)
            {
                client.Connected += OnPropagatorStateChanged; 
            }
        }

        private void OnPropagatorUnregistered(IPropagator p)
        {
            var client = p as ITcpClientPropagator;
            if (client != null)
            {
                client.Connected -= OnPropagatorStateChanged; 
            }
        }

        private void OnPropagatorStateChanged(Object sender, EventArgs e)
        {
            lock (m_Lock)
            {
                var old = m_NeedSynch;
                ResolveNeedSynch();
                if (!old && m_NeedSynch && m_TimerSynch != null)
                { 
                    m_TimerSynch.Change(0, 60000);
                }
            }
        }

        private void OnTick(Object state)
        {
            if (m_InTick)
            {
                return;
            }
            m_InTick = true;
            try
            {
                TimerData td = null;
                lock (m_Lock)
                {
                    if (m_TimerData.Status == TimerStatus.Running)
                    {
                        TimeSpan elapsed = GetElapsed();
                        m_TimerData.SetElapsed(elapsed);
                        td = (TimerData)m_TimerData.Clone();
                    }
                }
                if (td != null && m_TimerData.Equals(td))
                {
                    this.OnTimerEvent(TimerTick, td);
                }
            }
            finally
            {
                m_InTick = false;
            }
        }

        private void OnSynch(Object state)
        {
            if (m_InSynch)
            {
                return;
            }
            m_InSynch = true;
            try
            {
                ITcpClientPropagator p = null;
                lock (m_Lock)
                {
                    if (!m_NeedSynch || m_Propagator == null)
                    {
                        return;
                    }
                    p = m_Propagator as ITcpClientPropagator;
                }

                if (p != null && p.IsConnected)
                {
                    p.SynchTime();
                }
            }
            finally
            {
                m_InSynch = false;
            }
        }

        private void OnDataNeeded(IPropagator p, InitData data)
        {
            TimerData td = null;
            lock (m_Lock)
            {
                td = (TimerData)this.TimerData.Clone();
            }
            data.Timer = td;
        }

        private void OnNewMessage(IPropagator p, PropagatorMessage msg)
        {
            lock (m_Lock)
            { 
                if ((!m_NeedSynch && msg.Type == PropagatorMessageType.TimeSynch) || m_Propagator == null) 
                { 
                    return; 
                }
            }

            if (msg.Target != null && msg.Target != PropagatorTarget.Timer)
            {
                return;
            }

            if (msg.Type == PropagatorMessageType.Initialize)
            {
                InitData data = (InitData)msg.Data;
                if (data.Timer != null)
                {
                    var timer = data.Timer;
                    lock (m_Lock)
                    {
                        m_SynchContext = SynchronizationContext.Current;
                        ResolveTimestamp(timer.Elapsed, true);
                        m_TimerData.SetValues(timer.Start, timer.Period, timer.Elapsed, timer.Rest, timer.Mode, timer.Status);
                        SetupTickTak(timer);
                    }
                }
            }
            else if (msg.Type == PropagatorMessageType.TimeSynch)
            {
                lock (m_Lock)
                {
                    m_TimeSynchData = (TimeSynchData)msg.Data;
                }
            }
            else if (msg.Type == PropagatorMessageType.TimerStarted
                || msg.Type == PropagatorMessageType.TimerLap
                || msg.Type == PropagatorMessageType.TimerReseted
                || msg.Type == PropagatorMessageType.TimerStopped)
            {
                TimerData timer = (TimerData)msg.Data;
                lock (m_Lock)
                {
                    m_SynchContext = SynchronizationContext.Current;
                    if (msg.Type != PropagatorMessageType.TimerLap)
                    {
                        ResolveTimestamp(timer.Elapsed, true);
                    }
                    m_TimerData.SetValues(timer.Start, timer.Period, timer.Elapsed, timer.Rest, timer.Mode, timer.Status);
                    SetupTickTak(timer);
                }

                if (msg.Type == PropagatorMessageType.TimerStarted)
                {
                    this.OnTimerEvent(TimerStarted, timer);
                }
                else if (msg.Type == PropagatorMessageType.TimerLap)
                {
                    this.OnTimerEvent(TimerLap, timer);
                }
                else if (msg.Type == PropagatorMessageType.TimerReseted)
                {
                    this.OnTimerEvent(TimerReseted, timer);
                }
                else if (msg.Type == PropagatorMessageType.TimerStopped)
                {
                    this.OnTimerEvent(TimerStopped, timer);
                }
            }
        }
    }
}
