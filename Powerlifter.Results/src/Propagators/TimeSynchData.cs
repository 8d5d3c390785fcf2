using System;

namespace Powerlifter.Results.Propagators
{
  [Serializable]
  public class TimeSynchData
  {
    #region Variables & Properties

    private DateTime? m_T1;
    /// <summary>
    /// Time of client request
    /// </summary>
    public DateTime? T1
    {
      get { return m_T1; }
      set { m_T1 = value; }
    }

    private DateTime? m_T2;
    /// <summary>
    /// Time of server request
    /// </summary>
    public DateTime? T2
    {
      get { return m_T2; }
      set { m_T2 = value; }
    }

    private DateTime? m_T3;
    /// <summary>
    /// Time of client reply
    /// </summary>
    public DateTime? T3
    {
      get { return m_T3; }
      set { m_T3 = value; }
    }


    /// <summary>
    /// Calculated property. Network delay
    /// </summary>
    public TimeSpan? Delay
    {
      // Half the round trip, assuming equal delay each way, and null unless T1 and T3 are set. T1
      // 10:00:00.0 and T3 10:00:00.2 give 100 ms.
      get { return m_T1.HasValue && m_T3.HasValue ? TimeSpan.FromTicks((m_T3.Value - m_T1.Value).Ticks / 2) : (TimeSpan?)null; }
    }

    /// <summary>
    /// Calculated property. Time's difference.
    /// </summary>
    public TimeSpan? Diff
    {
      // Server clock minus client clock. With the values above and T2 10:00:05.1, Diff is 5 s.
      get
      { return m_T1.HasValue && m_T2.HasValue && m_T3.HasValue ? m_T2.Value - Delay.Value - m_T1.Value : (TimeSpan?) null; }
    }

    #endregion
  }
}
