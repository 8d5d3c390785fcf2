using System;

namespace Powerlifter.Results.Propagators
{
  [Serializable]
  public class TimerData : ICloneable, IEquatable<TimerData>
  {
    #region --- Variables & Properties ---

    private DateTime? m_Start;
    /// <summary>
    /// Timer's start time
    /// </summary>
    public DateTime? Start
    {
      get { lock (m_Lock) { return m_Start; } }
    }


    private TimeSpan? m_Period = TimeSpan.FromMinutes(1);
    /// <summary>
    /// The period of time before the timer will signal the internal timeout. 
    /// Located here for the backward compatibility with the old timer protocol.
    /// </summary>
    public TimeSpan? Period
    {
      get { lock (m_Lock) { return m_Period; } }
    }

    private TimeSpan m_Elapsed = TimeSpan.Zero;
    /// <summary>
    /// Elapsed time
    /// </summary>
    public TimeSpan Elapsed
    {
      get { lock (m_Lock) { return m_Elapsed; } }
    }


    private TimeSpan? m_Rest = TimeSpan.FromMinutes(1);
    /// <summary>
    /// If Timer.Mode is set to Countdown, then this property is the value of 'Timer.Period - Timer.Elapsed'
    /// Located here for the backward compatibility with the old timer protocol.
    /// </summary>
    public TimeSpan? Rest
    {
      get { lock (m_Lock) { return m_Rest; } }
    }


    private TimerMode m_Mode;
    /// <summary>
    /// Timer's mode
    /// </summary>
    public TimerMode Mode
    {
      get { lock (m_Lock) { return m_Mode; } }
    }


    private TimerStatus m_Status;
    /// <summary>
    /// Timer's status
    /// </summary>
    public TimerStatus Status
    {
      get { lock (m_Lock) { return m_Status; } }
    }
    /// <summary>
    /// Is Status==Stopped
    /// </summary>
    public bool IsStopped
    {
      get { lock (m_Lock) { return m_Status == TimerStatus.Stopped; } }
    }
    /// <summary>
    /// Is Status==Running
    /// </summary>
    public bool IsRunning
    {
      get { lock (m_Lock) { return m_Status == TimerStatus.Running; } }
    }
    /// <summary>
    /// Is Status==Timeout
    /// </summary>
    public bool IsTimeout
    {
      get { lock (m_Lock) { return m_Status == TimerStatus.Timeout; } }
    }


    /// <summary>
    /// Guards every field. All getters and setters take it, so a reader never sees a half-applied
    /// SetValues.
    /// </summary>
    private object m_Lock = new object();
    #endregion

    #region --- .ctor ---

    /// <summary>
    /// Defaults are a stopped countdown with a one-minute Period and Rest.
    /// </summary>
    public TimerData()
    {
      m_Status = TimerStatus.Stopped;
      m_Mode = TimerMode.Countdown;
    }
    #endregion

    #region === Public Methods ===

    /// <summary>
    /// All variables
    /// </summary>
    public void SetValues(DateTime? start, TimeSpan? period, TimeSpan elapsed, TimeSpan? rest, TimerMode mode, TimerStatus status)
    {
      // Values are stored as given. Rest is not recomputed from Period and Elapsed here.
      lock (m_Lock)
      {
        m_Start = start;
        m_Period = period;
        m_Elapsed = elapsed;
        m_Rest = rest;
        m_Mode = mode;
        m_Status = status;
      }
    }
    /// <summary>
    /// Set Elapsed and calculate Rest and timeout.
    /// Located here for the backward compatibility with the old timer protocol.
    /// </summary>
    public void SetElapsed(TimeSpan elapsed)
    {
      lock (m_Lock)
      {
        // Only Countdown mode updates Rest and Status. In Stopwatch mode only Elapsed changes.
        m_Elapsed = elapsed;

        // Calculate Rest
        if (m_Mode == TimerMode.Countdown)
        {
          // A null Period counts as zero, so any positive elapsed time times out. Timeout needs
          // elapsed strictly above Period. An equal value leaves Status unchanged, and nothing
          // here resets Timeout.
          TimeSpan period = m_Period ?? TimeSpan.Zero;
          // Rest is clamped at zero. With a 1 min Period, 40 s elapsed gives 20 s and 70 s gives
          // 0.
          m_Rest = elapsed >= period ? TimeSpan.Zero : period - elapsed;

          // Signal timeout
          if (elapsed > period)
            m_Status = TimerStatus.Timeout;
        }
      }
    }
    #endregion

    #region === Interface realizations ===

    /// <summary>
    /// Clone the object to make a deep copy
    /// </summary>
    public object Clone()
    {
      TimerData c = new TimerData();
      // Only the source is locked, because the clone is not yet visible to other threads. Its
      // constructor defaults are all overwritten.
      lock (m_Lock)
      {
        c.m_Start = m_Start;
        c.m_Period = m_Period;
        c.m_Elapsed = m_Elapsed;
        c.m_Rest = m_Rest;
        c.m_Mode = m_Mode;
        c.m_Status = m_Status;
      }
      return c;
    }

    /// <summary>
    /// IEquatable implementation
    /// </summary>
    public bool Equals(TimerData other)
    {
      if (other == null)
        return false;

      if (ReferenceEquals(this, other))
        return true;

      lock (m_Lock)
      {
        return (
          m_Status == other.m_Status &&
          m_Mode == other.m_Mode &&
          m_Start == other.m_Start &&
          m_Period == other.m_Period &&
          m_Elapsed == other.m_Elapsed &&
          m_Rest == other.m_Rest
        );
      }
    }
    #endregion
  }
}
